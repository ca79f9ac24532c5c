/*
 * Static helpers shared across the game. They cover character-class checks for names, ids and
 * passwords, weighted random picks, offset server time and duration formatting, and JSON array
 * parsing into int and float arrays. They also cover hex and Base64 conversions, string encryption
 * with a fixed key, preset text colours and a prefilled support mail. Most methods stand alone; a
 * few build on others, such as InQuireOpen using EscapeURL and GetClientVer, and GetHexColor using
 * GetColor. The only shared state is m_iServerTimeStamp, which shifts every GetServerTime result.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using ChemiJson;
using System.Linq;

/// <summary>
/// Keys for GetColor and GetOutLineColor. Any value outside the listed ones falls back to white in
/// both.
/// </summary>
public enum ColorPreset
{
    Green,
    Sky,
    Orange,
    Yellow,
    Red,
    White,
    Brown,
}

public class SubUtill
{
	/// <summary>
	/// Seconds added to the local UTC clock by GetServerTime. It stays 0 until some caller assigns
	/// it.
	/// </summary>
	public static int m_iServerTimeStamp = 0;
    public SubUtill()
	{
	}
    
    public static String GetGameMarketLink()
    {
        return string.Empty;
    }

    public static void ShowLog(bool msg)
    {
    }

	public static void ShowLog(string msg)
	{
	}

	public static void ShowLog(int msg)
	{
	}

    private static string EscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    /// <summary>
    /// Opens the device mail app. The subject holds the player's nickname, and the body is
    /// prefilled with the nickname, local time, client version, device model and OS, ending at an
    /// empty inquiry line.
    /// </summary>
    public static void InQuireOpen()
    {
        const string RECIPIENT = "support@studio.example";
        var subject = EscapeURL("【문의】 " + PlayerManager.GetInst().GetNickName());
        var body = EscapeURL("유저 닉네임 : " + PlayerManager.GetInst().GetNickName() + "\n" +
                        "작성 시간 : " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss tt") + "\n" +
                        "Game Version : " + GetClientVer() + "\n" + 
                        "\n" +
                        "Device Model : " + SystemInfo.deviceModel + "\n" + 
                        "Device OS : " + SystemInfo.operatingSystem + "\n" + 
                        "문의내용 : " + "\n");
        Application.OpenURL("mailto:" + RECIPIENT + "?subject=" + subject + "&body=" + body);
    }
    
    /// <summary>
    /// Takes the second space-separated token of an HTTP status line, so 'HTTP/1.1 404 Not Found'
    /// gives 404. A line with no space throws.
    /// </summary>
    public static int ParseResponseCode(string statusLine)
    {
        string[] components = statusLine.Split(' ');
        return int.Parse(components[1]);
    }

    public static string GetClientVer()
    {
        // Adding 100 gives a two-digit version a leading 1, and dots are then placed between the
        // first three digits. For example '56' becomes 156 and then '1.5.6'. Any digits past the
        // third are dropped.
        int versionNum = int.Parse(Globals.CLIENT_VERSION);
        versionNum +=100;
        string ver = versionNum.ToString().Substring(0, 1) + ".";
        ver += versionNum.ToString().Substring(1, 1) + ".";
        ver += versionNum.ToString().Substring(2, 1);
        return ver;
    }

	/// <summary>
	/// Accepts a name only if every character is Korean, an ASCII letter, a digit, a space, a CJK
	/// ideograph or Japanese kana. An empty string passes.
	/// </summary>
	public static bool NickNameCheck(string str)
    {
        for (int i = 0; i < str.Length; i++)
        {
            if (false == IsKorean(str[i]))
            {
                if (false == IsEnglish(str[i]))
                {
                    if (false == IsNumeric(str[i]))
                    {
                        if (false == str[i].Equals(' '))    //빈칸 허용
                        {
                            if (false == IsChinese(str[i]))
                            {
                                if (false == IsJapanese(str[i]))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Ids may hold only ASCII letters and digits. An empty string passes.
    /// </summary>
    public static bool MappingIdCheck(string str)
    {
        for (int i = 0; i < str.Length; i++)
        {
            bool IsCheck = false;
            if (true == IsEnglish(str[i]))
                IsCheck = true;

            if (true == IsNumeric(str[i]))
                IsCheck = true;

            if (false == IsCheck)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Passwords may hold any character except Korean, Chinese or Japanese ones, as the helpers
    /// below define them.
    /// </summary>
    public static bool MappingPasswordCheck(string str)
    {
        for (int i = 0; i < str.Length; i++)
        {
            if (IsKorean(str[i]) || IsChinese(str[i]) || IsJapanese(str[i]))
                return false;
        }
        return true;
    }

    public static bool IsKorean(char ch)
    {
        // Covers the Hangul syllables, Hangul compatibility jamo and Hangul jamo blocks.
        if ((0xAC00 <= ch) && (ch <= 0xD7AF) ||
            (0x3131 <= ch) && (ch <= 0x318F) ||
            (0x1100 <= ch) && (ch <= 0x11FF))
        {
            return true;
        }

        return false;
    }

    public static bool IsEnglish(char ch)
    {
        if (('a' <= ch) && (ch <= 'z') ||
            ('A' <= ch) && (ch <= 'Z'))
        {
            return true;
        }

        return false;
    }

    public static bool IsChinese(char ch)
    {
        // Checks the CJK ideograph ranges, including extension A and the compatibility ideographs.
        if (((0x20000 <= ch) && (ch <= 0x2A6DF)) ||
            ((0x4e00 <= ch) && (ch <= 0x9fff)) ||
            ((0x3400 <= ch) && (ch <= 0x4DBF)) ||
            ((0xF900 <= ch) && (ch <= 0xFAFF)))
        {
            return true;
        }

        return false;
    }

    public static bool IsJapanese(char ch)
    {
        // Covers only the hiragana and katakana blocks; kanji are matched by IsChinese instead.
        if (((0x3040 <= ch) && (ch <= 0x309F)) ||
            ((0x30A0 <= ch) && (ch <= 0x30FF)) )
        {
            return true;
        }

        return false;
    }


    public static bool IsNumeric(char ch)
    {
        if ('0' <= ch && ch <= '9')
        {
            return true;
        }
        return false;
    }

    public static bool IsAllowedCharacter(char ch, string allowedCharacters)
    {
        return allowedCharacters.Contains(ch);
    }

    public static byte[] StringToByteArray(String hex)
    {
        // Reads two hex digits per byte, starting at each even index, so '0AFF' gives {0x0A,
        // 0xFF}. An odd-length string throws on its last, one-character slice.
        return Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
    }

    /// <summary>
    /// Makes a weighted pick over rows of {value, weight}. It sums column 1, draws a number from 1
    /// to the total, then subtracts weights in row order until the draw reaches zero. With
    /// {{10,1},{20,3}}, a draw of 1 gives 10 and a draw of 2 to 4 gives 20. It returns 0 when no
    /// row is reached, as with an empty array.
    /// </summary>
    public static int GetTwoArrayRandomValue( int[,] array)
    {
        int totalvalue = 0;

        for (int i = 0; i < array.GetLength(0); ++i )
        {
            totalvalue += array[i,1]; 
        }

        // Unity's integer Range excludes its maximum, hence the +1, so the draw can equal the
        // total.
        int ran = UnityEngine.Random.Range(1, totalvalue + 1);

        int _arrayValue = 0; 

        for (int i = 0; i < array.GetLength(0); ++i)
        {
            ran -= array[i,1];

            if (ran <= 0)
            {
                _arrayValue = array[i,0];
			    
                break;
            }
        }
        return _arrayValue;
    }


    public static Vector2 GetRandomMoveDir()
    {
        Vector3 vecDir = Vector3.up;
        // Integer Range excludes 361, so the angle is a whole degree from 0 to 360. Rotating 'up'
        // about z gives a unit vector in the XY plane.
        Quaternion qRot = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 361));
        Vector3 vecMoveDir = (Vector2)(qRot * vecDir);

        return vecMoveDir;
    }



    /// <summary>
    /// Maps each ';'-separated field name to its column index. The last name loses its final
    /// character, so 'a;b;c,' gives {a:0, b:1, c:2}. A repeated name keeps its later index, and an
    /// empty last segment throws.
    /// </summary>
    public static Dictionary<string, int> SplitField(string strFields)
    {
        string[] strSplit = strFields.Split(';');

        Dictionary<string, int> dicField = new Dictionary<string, int>();
        for (int i = 0; i < strSplit.Length; i++)
        {
            if (i == strSplit.Length - 1)
                strSplit[i] = strSplit[i].Substring(0, strSplit[i].Length - 1);

            dicField[strSplit[i]] = i;
        }

        return dicField;
    }

	public static int GetServerTime()
	{
		// Local UTC seconds since the Unix epoch, plus the stored offset.
		return DateTimeToSecondTime (DateTime.UtcNow) + m_iServerTimeStamp;
	}

	public static DateTime SecondTimeToDateTime(int nowTime)
	{
		DateTime ChangeDate = new DateTime (1970, 1, 1, 0, 0, 0, 0);
		ChangeDate = ChangeDate.AddSeconds ((double)nowTime);
		return ChangeDate;
	}

	public static int DateTimeToSecondTime(DateTime dateTime)
	{
		DateTime defTime = new DateTime (1970, 1, 1, 0, 0, 0, 0);
		TimeSpan span = (dateTime - defTime);
		// Flooring drops fractional seconds and rounds times before the epoch downward. The int
		// cast limits the range to about 68 years either side of the epoch.
		int iRet = (int)Math.Floor(span.TotalSeconds);

		return iRet;
	}

    public static String GetStringTimeBySecond(float time)
    {
        // Splits the total seconds into days, hours, minutes and seconds, truncating fractions.
        // For example 90061 gives 1 day 01 h 01 m 01 s. The day part is written only when it is
        // non-zero, and the unit words come from LanguageManager text keys.
        int mins = (int)time / 60;
        int sec = (int)time % 60;
        int hour = mins / 60;
        int day = hour / 24;
        mins = mins % 60;
        hour = hour % 24;

        string sResult = string.Empty;

        if( day > 0)
        {
			sResult += day + LanguageManager.GetInst().GetText("DAY") + " ";
        }

		sResult += string.Format("{0:00}" + LanguageManager.GetInst().GetText("HOUR") + " {1:00}" + LanguageManager.GetInst().GetText("MIN") + " {2:00}" + LanguageManager.GetInst().GetText("SEC"), hour, mins, sec);

        return sResult;
    }

	public static String GetMinLimitTimeBySecond(float time)
	{
		// Shows only the minutes within the hour and the seconds, so 3725 seconds gives '02:05'
		// and the hour is lost.
		int mins = (int)time / 60;
		int sec = (int)time % 60;
		int hour = mins / 60;
		int day = hour / 24;
		mins = mins % 60;
		hour = hour % 24;

		string sResult = string.Format("{0:00}:{1:00}", mins, sec);

		return sResult;
	}

	public static String GetTimeBySecond(float time)
	{
		// Uses the same split as GetStringTimeBySecond but writes hh:mm:ss, so 3725 gives
		// '01:02:05'. Whole days are prefixed with the localized day word.
		int mins = (int)time / 60;
		int sec = (int)time % 60;
		int hour = mins / 60;
		int day = hour / 24;
		mins = mins % 60;
		hour = hour % 24;

		string sResult = string.Empty;

		if( day > 0)
		{
			sResult += day + LanguageManager.GetInst().GetText("DAY") + " ";
		}

		sResult += string.Format("{0:00}:{1:00}:{2:00}",hour, mins, sec);

		return sResult;
	}

    public static float[] GetFloatOneArrayStr(string strArray)
    {
        JsonTextParser parser = new JsonTextParser();
        JsonArrayCollection arrayList = (JsonArrayCollection)parser.Parse(strArray);

        float[] arrayInt = new float[arrayList.Count];
        for (int i = 0; i < arrayList.Count; i++)
        {
            // Each element is converted through ToString and float.Parse, which follows the
            // current culture's decimal separator. Input that is not a JSON array fails the cast
            // and throws.
            arrayInt[i] = float.Parse(arrayList[i].GetValue().ToString());
        }
        return arrayInt;
    }

    public static int[] GetIntOneArrayStr(string strArray)
    {
        JsonTextParser parser = new JsonTextParser();
        JsonArrayCollection arrayList = (JsonArrayCollection)parser.Parse(strArray);

        int[] arrayInt = new int[arrayList.Count];
        for (int i = 0; i < arrayList.Count; i++)
        {
            arrayInt[i] = int.Parse(arrayList[i].GetValue().ToString());
        }
        return arrayInt;
    }

    /// <summary>
    /// Parses a JSON array of arrays into a table with a fixed number of columns, given by size.
    /// Shorter rows leave zeros, and longer rows throw IndexOutOfRangeException.
    /// </summary>
    public static int[,] GetIntTwoArrayStr(string strArray, int size)
    {
        JsonTextParser parser = new JsonTextParser();
        JsonArrayCollection array = (JsonArrayCollection)parser.Parse(strArray);

        int[,] arrayInt = new int[array.Count, size];
        for (int i = 0; i < array.Count; i++)
        {
            JsonArrayCollection arrayList = (JsonArrayCollection)array[i];
            for (int j = 0; j < arrayList.Count; j++)
            {
                arrayInt[i, j] = int.Parse(arrayList[j].GetValue().ToString());
            }
        }
        return arrayInt;
    }

    /// <summary>
    /// Writes two upper-case hex digits per byte, each followed by a space, so {0x0A, 0xFF} gives
    /// '0A FF '.
    /// </summary>
    public static string FormatBytes(byte[] bytes)
    {
        string result = string.Empty;
        foreach (byte b in bytes)
        {
            result += string.Format("{0:X2} ", b);
        }
        return result;
    }

    /// <summary>
    /// Writes the bytes from last to first with no separator, so {0x0A, 0xFF} gives 'FF0A'.
    /// </summary>
    public static string BytesTo16String(byte[] bytes)
    {
        string result = string.Empty;
        for (int i = bytes.Length - 1; i >= 0; i--)
        {
            result += string.Format("{0:X2}", bytes[i]);
        }
        return result;
    }

    public static string Base64Encoding(string EncodingText)
    {
        byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(EncodingText);
        return System.Convert.ToBase64String(plainTextBytes);
    }

    public static string Base64Decoding(string DecodingText)
    {
        byte[] base64EncodedBytes = System.Convert.FromBase64String(DecodingText);
        return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
    }

    /// <summary>
    /// Uses Rijndael with a 128-bit key in CBC mode, with a fixed key and IV taken as the UTF-8
    /// bytes of 16-character strings. DecryptStringFromBytes must use the same settings to read the
    /// output back. Null or empty input throws.
    /// </summary>
    public static byte[] EncryptStringToBytes(string plainText)
    {
        if (plainText == null || plainText.Length <= 0)
            throw new ArgumentNullException("plainText");

        byte[] encrypted;

        using (RijndaelManaged rijAlg = new RijndaelManaged())
        {
            string kStrKey = "KEY_PLACEHOLDER!"; // 16 Chars
            string kStrIV = "IV_PLACEHOLDER16"; // 16자

            rijAlg.KeySize = 128;
            rijAlg.Mode = CipherMode.CBC;
            rijAlg.Key = Encoding.UTF8.GetBytes(kStrKey);
            rijAlg.IV = Encoding.UTF8.GetBytes(kStrIV);

            ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

            using (MemoryStream msEncrypt = new MemoryStream())
            {
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                {
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                    {
                        swEncrypt.Write(plainText);
                    }
                    // The buffer is read only after the writer is disposed. Closing the writer
                    // closes the CryptoStream, which writes the final padded block, so reading
                    // earlier would miss that block.
                    encrypted = msEncrypt.ToArray();
                }
            }

        }
        return encrypted;
    }

    public static string DecryptStringFromBytes(byte[] cipherText)
    {
        if (cipherText == null || cipherText.Length <= 0)
            throw new ArgumentNullException("cipherText");

        string plainText = null;

        using (RijndaelManaged rijAlg = new RijndaelManaged())
        {
            string kStrKey = "KEY_PLACEHOLDER!"; // 16 Chars
            string kStrIV = "IV_PLACEHOLDER16"; // 16자

            rijAlg.KeySize = 128;
            rijAlg.Mode = CipherMode.CBC;
            rijAlg.Key = Encoding.UTF8.GetBytes(kStrKey);
            rijAlg.IV = Encoding.UTF8.GetBytes(kStrIV);

            ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

            // The input must be a full, padded output of EncryptStringToBytes; otherwise the
            // CryptoStream throws while it is being read.
            using (MemoryStream msDecrypt = new MemoryStream(cipherText))
            {
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                {

                    using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                    {
                        plainText = srDecrypt.ReadToEnd();
                    }

                }
            }
        }

        return plainText;
    }

    public static Color GetColor(ColorPreset _color)
    {
        // Each channel is written as a 0-255 value divided by 255, because Unity's Color takes
        // floats from 0 to 1.
        switch (_color)
        {
            case ColorPreset.Green:
                return  new Color(19.0f / 255f, 244.0f / 255f, 0.0f / 255f);
            case ColorPreset.Sky:
                return new Color(0.0f / 255f, 213.0f / 255f, 255.0f / 255f);
            case ColorPreset.Orange:
                return new Color(255.0f / 255f, 142.0f / 255f, 0.0f / 255f);
            case ColorPreset.Yellow:
                return new Color(255.0f / 255f, 237.0f / 255f, 0.0f / 255f);
            case ColorPreset.Red:
                return new Color(248.0f / 255f, 0.0f / 255f, 0.0f / 255f);
            case ColorPreset.White:
                return new Color(255.0f / 255f, 255.0f / 255f, 255.0f / 255f);
            case ColorPreset.Brown:
			    return new Color(100.0f / 255f, 50.0f / 255f, 0.0f / 255f);
            default:
                break;
        }

        return Color.white;
    }
    public static Color GetOutLineColor(ColorPreset _color)
    {
        // Gives the outline partner of each GetColor preset, mostly a darker shade; Brown gets a
        // white outline instead.
        switch (_color)
        {
            case ColorPreset.Green:
                return new Color(35.0f / 255f, 64.0f / 255f, 15.0f / 255f);
            case ColorPreset.Sky:
                return new Color(9.0f / 255f, 31.0f / 255f, 173.0f / 255f);
            case ColorPreset.Orange:
                return new Color(86.0f / 255f, 48.0f / 255f, 0.0f / 255f);
            case ColorPreset.Yellow:
                return new Color(40.0f / 255f, 40.0f / 255f, 0.0f / 255f);
            case ColorPreset.Red:
                return new Color(45.0f / 255f, 0.0f / 255f, 0.0f / 255f);
            case ColorPreset.White:
                return new Color(17.0f / 255f, 17.0f / 255f, 17.0f / 255f);
            case ColorPreset.Brown:
			    return new Color(255.0f / 255f, 255.0f / 255f, 255.0f / 255f);
            default:
                break;
        }

        return Color.white;
    }

    public static string GetHexColor(ColorPreset _color)
    {
        Color color = GetColor(_color);
        // Wraps the preset's RRGGBB hex in brackets, so White gives '[FFFFFF]'.
        return string.Format("[{0}]", ColorUtility.ToHtmlStringRGB(color));
    }
}
