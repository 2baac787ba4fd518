// Tests of the Forgot Password page in the started site (bash site.sh test); argument: the served site's folder.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Each instance acts as one browser session: its cookie jar keeps the ASP.NET session, and with it
/// the image code, across its requests.
/// </summary>
class Tests : WebClient
{
    const string strUrl = "http://127.0.0.1:8080/ForgotPwdM.aspx";
    static string strSite;
    static int intPassed, intFailed;
    CookieContainer objCookies = new CookieContainer();
    /// <summary>
    /// This holds the last page received; Post reads the inputs to send back from it.
    /// </summary>
    string strPage;

    protected override WebRequest GetWebRequest(Uri objUri)
    {
        HttpWebRequest objReq = (HttpWebRequest)base.GetWebRequest(objUri);
        objReq.CookieContainer = objCookies;
        return objReq;
    }

    /// <summary>
    /// Retries once a second while the site starts, and rethrows after the 61st failed attempt.
    /// </summary>
    string Get()
    {
        for (int i = 0; ; i++)
            try { return strPage = DownloadString(strUrl); } catch (WebException) { if (i == 60) throw; Thread.Sleep(1000); }
    }

    // posts the page's text and hidden inputs back, with "name=value" fields over them
    string Post(params string[] arrFields)
    {
        Headers["Content-Type"] = "application/x-www-form-urlencoded";
        // Collects every text and hidden input of strPage, then adds arrFields; grouping by name
        // and taking the last entry lets a given field override the page's value, for example
        // txtClientID=USER2 over USER1. Checkboxes and buttons are sent only when passed as
        // fields.
        return strPage = UploadString(strUrl, string.Join("&", Regex.Matches(strPage, "<input [^>]*type=\"(text|hidden)\"[^>]*>").Cast<Match>()
            .Select(m => Regex.Match(m.Value, "name=\"([^\"]*)").Groups[1].Value + "=" + WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)").Groups[1].Value))
            .Concat(arrFields).ToLookup(f => f.Split('=')[0]).Select(g => g.Key + "=" + Uri.EscapeDataString(g.Last().Substring(g.Key.Length + 1)))));
    }

    byte[] Captcha() { return DownloadData(strUrl + Regex.Match(strPage, "\\?img=\\d+").Value); }

    static string Accounts() { return File.ReadAllText(strSite + "/App_Data/Accounts.txt"); }

    /// <summary>
    /// Builds the Member Id from the user's last character, so USER1 gives EP001. No code is
    /// posted, so this is used only after CAPTCHA is turned OFF.
    /// </summary>
    static Tests Step1(string strUser)
    {
        Tests t = new Tests();
        t.Get();
        t.Post("txtMemberID=EP00" + strUser.Last(), "txtClientID=" + strUser, "btnSubmit=Submit");
        return t;
    }

    static void Run(string strName, Func<bool> objTest)
    {
        bool blnOk = false;
        // A thrown exception prints its message and counts as a failure.
        try { blnOk = objTest(); } catch (Exception e) { Console.WriteLine(e.Message); }
        if (blnOk) intPassed++; else intFailed++;
        Console.WriteLine((blnOk ? "ok   " : "FAIL ") + strName);
    }

    // sets an appSettings value of the served site; waits until the page shows strMarker only while it is ON
    static void Config(string strKey, string strValue, string strMarker)
    {
        string strFile = strSite + "/web.config";
        File.WriteAllText(strFile, Regex.Replace(File.ReadAllText(strFile), strKey + "\" value=\"\\w*", strKey + "\" value=\"" + strValue));
        // Editing web.config restarts the site, so this polls a fresh session for up to about a
        // minute until the marker's presence matches ON.
        for (int i = 0; i < 60 && new Tests().Get().Contains(strMarker) != (strValue == "ON"); i++) Thread.Sleep(1000);
    }

    static int Main(string[] args)
    {
        strSite = args[0];
        Run("page opens with Reset Password, Member Id and User Id", () =>
            Regex.IsMatch(new Tests().Get(), "(?s)value=\"RP\" checked=\"checked\".*id=\"txtMemberID\".*id=\"txtClientID\""));
        Run("captcha: a JPEG, Refresh draws another, a wrong code is refused", () =>
        {
            Tests t = new Tests();
            t.Get();
            byte[] arrImg = t.Captcha();
            // FF D8 is the JPEG start-of-image marker.
            bool blnJpeg = t.ResponseHeaders["Content-Type"] == "image/jpeg" && arrImg[0] == 0xFF && arrImg[1] == 0xD8;
            // Refresh replaces the Session code, so the next image must differ.
            t.Post("btnRefresh=Refresh");
            return blnJpeg && !arrImg.SequenceEqual(t.Captcha())
                && t.Post("txtMemberID=EP001", "txtClientID=USER1", "txtCode=-----", "btnSubmit=Submit").Contains("does not match the image")
                && !t.strPage.Contains("PAN:");
        });
        // CAPTCHA goes OFF first so Step1 can submit without a code; MAC_CAPTURE ON makes the
        // hidden MAC field appear on the page.
        Config("CAPTCHA", "OFF", "divCaptcha");
        Config("MAC_CAPTURE", "ON", "hidMACAdress");
        Run("reset password in two steps, with the MAC address", () =>
        {
            Tests t = Step1("USER1");
            bool blnStep1 = t.strPage.Contains("PAN:") && !t.strPage.Contains("Please enter Secret Answer");
            t.Post("txtparam1=01/01/1980", "txtparam2=ABCDE1234F", "ddlSecretQuest=What is your pet's name?", "txtSecretAns=tommy", "chkPwd=on", "hidMACAdress=00-1A-2B-3C-4D-5E", "btnSubmit=Submit");
            string strPwd = Regex.Match(t.strPage, "new Password is (\\w+)").Groups[1].Value;
            // Passes when the old password is gone and the account line holds the new password,
            // the unchanged PTN and the posted MAC.
            return blnStep1 && !Accounts().Contains("Pass1234") && Accounts().Contains("|USER1|" + strPwd + "|482913|") && Accounts().Contains("|00-1A-2B-3C-4D-5E");
        });
        Run("unknown user, wrong answer, no option ticked: refused, nothing saved", () =>
        {
            string strBefore = Accounts(), s = Step1("USER9").strPage;
            Tests t = Step1("USER2");
            t.Post("txtparam1=9800000001", "ddlSecretQuest=In which city were you born?", "txtSecretAns=mumbai", "chkPTN=PTN", "btnSubmit=Submit");
            return s.Contains("No account has") && !s.Contains("divSecretQA") && t.strPage.Contains("secret answer do not match")
                && t.Post("ddlSecretQuest=In which city were you born?", "txtSecretAns=pune", "btnSubmit=Submit").Contains("Please select Password, PTN or both")
                && Accounts() == strBefore;
        });
        Run("Clear goes back to an empty step 1", () =>
            !Regex.IsMatch(Step1("USER2").Post("btnClear=Clear"), "divSecretQA|value=\"(USER2|Mobile No|Y)\""));
        // This is switched last because Step1 posts a Member Id, which is not asked for once it is
        // OFF.
        Config("ExchangePlazaStatus", "OFF", "txtMemberID");
        Run("Exchange Plaza OFF: no Member Id asked", () =>
        {
            Tests t = new Tests();
            return !t.Get().Contains("Member Id") && t.Post("txtClientID=USER2", "btnSubmit=Submit").Contains("Mobile No:");
        });
        Console.WriteLine(intPassed + " passed, " + intFailed + " failed");
        // The failure count is the exit code, so 0 means every test passed.
        return intFailed;
    }
}
