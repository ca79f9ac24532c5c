/*
 * Defines SDK zone codes for foreign, China and automatic selection, plus an enum of privacy-info
 * access status values.
 */
namespace Polymer
{
    using UnityEngine;

    public class UPConstant
    {
        public const int SDKZONE_FOREIGN = 0;
        public const int SDKZONE_CHINA = 1;
        public const int SDKZONE_AUTO = 2;

        public enum UPAccessPrivacyInfoStatusEnum
        {
            UPAccessPrivacyInfoStatusUnkown,
            UPAccessPrivacyInfoStatusAccepted,
            UPAccessPrivacyInfoStatusDefined,
            UPAccessPrivacyInfoStatusFailed
        }
    }
}
