/*
 * Runs a two-step reset of an account's Password and/or PTN, with an optional image code kept in
 * Session. On step 1, csvForgotPwd looks up the account's verification item names into arrParams,
 * and btnSubmit_Click, in the same request, shows up to three item fields and the secret
 * questions. It then sets hidSecretQA to "Y", so the next post is step 2. On step 2 the validators
 * check the items, question, answer and ticked options, and btnSubmit_Click resets the chosen
 * values and shows them. The click handler relies on the validators having run first in the same
 * request.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.UI.WebControls;
using FT.GenericBL;

public partial class ForgotPwd : FT.BasePage
{
    protected string strCSS = "<link href=\"CSS/styles.css\" rel=\"stylesheet\" type=\"text/css\" />";
    protected string strExchangePlazaStatus = ConfigManager.ExchangePlazaStatus;
    protected string strJpegImagePath;
    protected FTBLMsg objFTBLMsg = new FTBLMsg();
    FTBLForgotPwd objFTBLForgotPwd = new FTBLForgotPwd();
    string[] arrParams; // the account's verification items, found by a valid step-1 Submit

    /// <summary>
    /// A null Member Id lets the account lookup match on User Id alone, which is what happens when
    /// Exchange Plaza is not ON.
    /// </summary>
    string strMemberId { get { return strExchangePlazaStatus == "ON" ? txtMemberID.Value.Trim().ToUpper() : null; } }
    string strUserId { get { return txtClientID.Value.Trim().ToUpper(); } }
    /// <summary>
    /// The hidden field is empty on a fresh page and is set only after a valid step 1, so it
    /// carries the step between posts.
    /// </summary>
    bool blnStep2 { get { return hidSecretQA.Value != ""; } }

    string Msg(string strMsgId) { return objFTBLMsg.GetMessageType("ForgotPassword", strMsgId, false); }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The Member Id field and its validators are switched together, so a hidden field is never
        // required.
        txtMemberID.Visible = rfvMemberID.Enabled = revMemberID.Enabled = strExchangePlazaStatus == "ON";
        rfvSecretAns.Enabled = blnStep2;
        if (!ConfigManager.CAPTCHA) return;
        // An image request gets only the JPEG, because DrawCaptcha ends the response before the
        // rest of the page runs.
        if (Request.QueryString["img"] != null) DrawCaptcha();
        divCaptcha.Visible = btnRefresh.Visible = true;
        // A code persists across loads until validation or Refresh replaces it.
        if (Session["Captcha"] == null) NewCaptcha();
        // The tick count changes the image URL on each load, so a cached image of an older code is
        // not shown.
        strJpegImagePath = "ForgotPwdM.aspx?img=" + DateTime.Now.Ticks;
    }

    void NewCaptcha()
    {
        // Takes the first 5 of the GUID's 32 hex digits, and clears the entered text so a spent
        // code is not posted again.
        Session["Captcha"] = Guid.NewGuid().ToString("N").Substring(0, 5).ToUpper();
        txtCode.Text = "";
    }

    void DrawCaptcha()
    {
        using (Bitmap bmp = new Bitmap(110, 36))
        using (Graphics g = Graphics.FromImage(bmp))
        using (Font font = new Font(FontFamily.GenericSansSerif, 18))
        using (MemoryStream ms = new MemoryStream())
        {
            g.Clear(Color.White);
            g.DrawString((string)Session["Captcha"], font, Brushes.Black, 6, 4);
            bmp.Save(ms, ImageFormat.Jpeg);
            Response.ContentType = "image/jpeg";
            Response.BinaryWrite(ms.ToArray());
        }
        Response.End();
    }

    // a new empty page: step 1 of Reset Password, the only mode
    protected void rdoMode_SelectionChanged(object sender, EventArgs e) { Response.Redirect(Request.Path); }

    /// <summary>
    /// A GET to the bare path drops all posted fields, including the step marker.
    /// </summary>
    protected void btnClear_Click(object sender, EventArgs e) { Response.Redirect(Request.Path); }

    protected void btnRefresh_Click(object sender, EventArgs e) { NewCaptcha(); }

    protected void csvForgotPwd_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // This is compared before NewCaptcha replaces the code; a missing Session code never
        // matches, so the post is refused.
        bool blnCaptchaOk = txtCode.Text.Trim().ToUpper() == (string)Session["Captcha"];
        if (ConfigManager.CAPTCHA) NewCaptcha(); // a code serves one Submit
        NameValueCollection colItems = new NameValueCollection();
        // The keys are the item names placed in the hidden fields by step 1; on step 1 they are
        // empty and unused.
        colItems[hidparam1.Value] = txtparam1.Value.Trim();
        colItems[hidparam2.Value] = txtparam2.Value.Trim();
        colItems[hidparam3.Value] = txtparam3.Value.Trim();
        // Checks run in order: wrong code gives 71, unknown account on step 1 gives 72, and failed
        // verification on step 2 gives 73; null means valid, and step 1 fills arrParams as a side
        // effect.
        string strMsgId = ConfigManager.CAPTCHA && !blnCaptchaOk ? "71"
            : !blnStep2 ? ((arrParams = objFTBLForgotPwd.GetParams(strMemberId, strUserId)) == null ? "72" : null)
            : objFTBLForgotPwd.Verify(strMemberId, strUserId, colItems, ddlSecretQuest.Value, txtSecretAns.Value) ? null : "73";
        csvForgotPwd.ErrorMessage = strMsgId == null ? "" : Msg(strMsgId);
        args.IsValid = strMsgId == null;
    }

    protected void cvCheckOption_ServerValidate(object source, ServerValidateEventArgs args)
    {
        cvCheckOption.ErrorMessage = Msg("74");
        // Step 1 always passes; step 2 needs Password, PTN or both ticked.
        args.IsValid = !blnStep2 || chkPwd.Checked || chkPTN.Checked;
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (!Page.IsValid) return;
        if (blnStep2)
        {
            string[] arrNew = objFTBLForgotPwd.ResetPwd(strMemberId, strUserId, chkPwd.Checked, chkPTN.Checked, hidMACAdress.Value);
            // Each entry is null when that option was not ticked, so only the reset values are
            // listed, separated by a line break when both are present.
            lblSuccessMsg.Text = (arrNew[0] == null ? "" : string.Format(Msg("75"), "Password", arrNew[0]) + "<br />")
                + (arrNew[1] == null ? "" : string.Format(Msg("75"), "PTN", arrNew[1]));
            DataDiv.Visible = false;
            SuccessDiv.Style["display"] = "block";
            return;
        }
        // arrParams is not kept between requests, so its names are copied to the hidden fields.
        // For example, with two items the third div is hidden and its label is just ":".
        int n = arrParams.Length;
        divparam1.Visible = n > 0;
        divparam2.Visible = n > 1;
        divparam3.Visible = n > 2;
        lblparam1.Text = (hidparam1.Value = n > 0 ? arrParams[0] : "") + ":";
        lblparam2.Text = (hidparam2.Value = n > 1 ? arrParams[1] : "") + ":";
        lblparam3.Text = (hidparam3.Value = n > 2 ? arrParams[2] : "") + ":";
        ddlSecretQuest.DataSource = objFTBLForgotPwd.GetSecretQuestions();
        ddlSecretQuest.DataBind();
        divSecretQA.Visible = divChkbtn.Visible = true;
        hidSecretQA.Value = "Y";
    }
}
