// Stand-in for the maker's FT framework and account server, which can't be had: only the members
// that ForgotPwdM.aspx and ForgotPwd.aspx.cs call. Its data: App_Data/Messages.txt and Accounts.txt.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.UI.WebControls;

namespace FT.WebControls
{
    public class FTWebRequiredFieldValidator : RequiredFieldValidator { }
    public class FTWebRegularExpressionValidator : RegularExpressionValidator { }
    public class FTWebLiteral : Literal { }
    public class FTWebButton : Button { }
    public class FTWebLabel : Label { }
}

namespace FT
{
    public class BasePage : System.Web.UI.Page
    {
        public static string SWFPath { get { return GenericBL.ConfigManager.Get("SWFPath"); } }
        public static string IMAGESFolder { get { return GenericBL.ConfigManager.Get("IMAGESFolder"); } }
    }
}

namespace FT.GenericBL
{
    public static class ConfigManager
    {
        public static string Get(string strKey) { return WebConfigurationManager.AppSettings[strKey]; }
        public static bool MAC_CAPTURE { get { return Get("MAC_CAPTURE") == "ON"; } }
        public static bool CAPTCHA { get { return Get("CAPTCHA") == "ON"; } }
        public static string ExchangePlazaStatus { get { return Get("ExchangePlazaStatus"); } }
        public static string DataFile(string strName) { return HttpRuntime.AppDomainAppPath + "App_Data/" + strName; }
    }

    public class FTBLMsg
    {
        // blnFlag: a switch of the maker's API that this stand-in has no use for
        public string GetMessageType(string strModule, string strMsgId, bool blnFlag)
        {
            return File.ReadAllLines(ConfigManager.DataFile("Messages.txt")).Select(l => l.Split('|'))
                .Where(a => a[0] == strModule && a[1] == strMsgId).Select(a => a[2]).FirstOrDefault() ?? "";
        }
    }

    // Accounts.txt: "Q|question|..." then an account a line:
    // MemberId|UserId|Password|PTN|SecretQuestion|SecretAnswer|Item=Value;...|MAC of the last reset
    public class FTBLForgotPwd
    {
        static readonly Random objRandom = new Random();
        static string[] Lines() { return File.ReadAllLines(ConfigManager.DataFile("Accounts.txt")); }

        static string[] Find(string[] arrLines, string strMemberId, string strUserId)
        {
            return arrLines.Skip(1).Select(l => l.Split('|'))
                .FirstOrDefault(a => (strMemberId == null || a[0] == strMemberId) && a[1] == strUserId);
        }

        public string[] GetSecretQuestions() { return Lines()[0].Split('|').Skip(1).ToArray(); }

        // names of the account's verification items; null when there is no such account
        public string[] GetParams(string strMemberId, string strUserId)
        {
            string[] arrAcc = Find(Lines(), strMemberId, strUserId);
            return arrAcc == null ? null : arrAcc[6].Split(';').Select(s => s.Split('=')[0]).ToArray();
        }

        public bool Verify(string strMemberId, string strUserId, NameValueCollection colItems, string strQuestion, string strAnswer)
        {
            string[] arrAcc = Find(Lines(), strMemberId, strUserId);
            return arrAcc != null && arrAcc[4] == strQuestion && arrAcc[5] == strAnswer
                && arrAcc[6].Split(';').All(s => colItems[s.Split('=')[0]] == s.Split('=')[1]);
        }

        // saves a new Password and/or PTN and the MAC; returns { Password, PTN }, null for one not reset
        public string[] ResetPwd(string strMemberId, string strUserId, bool blnPwd, bool blnPTN, string strMAC)
        {
            lock (objRandom)
            {
                string[] arrLines = Lines();
                string[] arrAcc = Find(arrLines, strMemberId, strUserId);
                string strOld = string.Join("|", arrAcc);
                if (blnPwd) arrAcc[2] = Guid.NewGuid().ToString("N").Substring(0, 8);
                if (blnPTN) arrAcc[3] = objRandom.Next(100000, 1000000).ToString();
                arrAcc[7] = strMAC;
                File.WriteAllLines(ConfigManager.DataFile("Accounts.txt"), arrLines.Select(l => l == strOld ? string.Join("|", arrAcc) : l).ToArray());
                return new[] { blnPwd ? arrAcc[2] : null, blnPTN ? arrAcc[3] : null };
            }
        }
    }
}
