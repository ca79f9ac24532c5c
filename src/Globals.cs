/// <summary>
/// Build-wide constants: logging and debug switches, asset-bundle use and version strings, which
/// other code reads, such as GetClientVer formatting CLIENT_VERSION.
/// </summary>
public class Globals
{
	public const bool SHOW_LOG = false;
    public const bool IS_ASSETBUNDLE = true;    //bundle
    public const bool DEBUG = false;   // battle debug

	public const int  PUBLISHER_VERSION = 2; // EPublisher
    public const int PUBLISHER_NATION = 2; // EPublisher_Nation
    public const string CLIENT_VERSION = "56";
    public const string BUNDLE_VERSION = "124";
        public const string BUILD_DATE = "190312";       
}
