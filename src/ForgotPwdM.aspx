<%@ Page Language="C#" AutoEventWireup="true" CodeFile="~/ForgotPwd.aspx.cs" Inherits="ForgotPwd" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">

<html xmlns="http://www.w3.org/1999/xhtml" >
<head id="Head1" runat="server">
    <title></title>
        <link href="../CSS/styles.css" rel="stylesheet" type="text/css" ID="lnkCss" runat="server" 
        visible="false" />

    <meta name="viewport" content="width=device-width, initial-scale=1.0, maximum-scale=1.0">
     
        <%= strCSS %>
</head>
<body>
    <form id="frmForgotPwd" autocomplete="off" runat="server">
    <% if (FT.GenericBL.ConfigManager.MAC_CAPTURE) { %>
    <div style="display: none">
                <applet id="mac" width="1" height="1" code="macaddressapplet.class" name="mac" 
                        archive="<% =FT.BasePage.SWFPath %>macaddressapplet.jar" />
                    </applet>
                    <input type="hidden" runat="server" id="hidMACAdress" name="hidMACAdress" value="" />
                </div>
            <% } %>
    <div id="forgotPwdHeader" class="ttlHdr">
        <div class="headerText pL2">Forgot Password</div>
    </div>
    <div class="box pA2">
          <div id="DataDiv" runat="server" class="box pA2">
        <div id="divCaption" runat="server" class="txtCt"></div>
       <asp:RadioButtonList ID="rdoMode" runat="server" AutoPostBack="True" 
                RepeatDirection="Horizontal" TabIndex="14" onselectedindexchanged="rdoMode_SelectionChanged">
            <asp:ListItem Value="RP" Selected="true">Reset Password</asp:ListItem>
        </asp:RadioButtonList>
        <% if (strExchangePlazaStatus == "ON") { %>
        <div id="divMember" class="row">
            <div class="label flLtWd125 pL2 mT4">Member Id:</div>
            <div class="flLtWd125">
                <input type="text" runat="server" id="txtMemberID" maxlength="10" tabindex="1" class="txtboxSizeNormal txtuc" />
            </div>
        </div>
        <FTWC:FTWebRequiredFieldValidator ID="rfvMemberID" runat="server" 
            ControlToValidate="txtMemberID" Display="None" 
            ErrorMessage="Please enter Member Id" SetFocusOnError="True"></FTWC:FTWebRequiredFieldValidator>
        <FTWC:FTWebRegularExpressionValidator ID="revMemberID" runat="server" 
            Display="None" 
            ErrorMessage="Member Id contains invalid characters" 
            ValidationExpression="(([a-zA-Z0-9]+){1,10})" ControlToValidate="txtMemberID" 
            SetFocusOnError="True"></FTWC:FTWebRegularExpressionValidator>
        <% } %>
        <div class="row">
            <div class="label flLtWd125 pL2 mT4">User Id:</div>
            <div class="flLtWd125">
                <input type="text" runat="server" id="txtClientID" maxlength="10" tabindex="2" class="txtboxSizeNormal txtuc" />
            </div>
        </div>
        <div id="divparam1" runat="server" class="row" visible="false">
            <div class="label flLtWd125 pL2 mT4"><FTWC:FTWebLiteral ID="lblparam1" runat="server" 
                    Text="Param 1:"></FTWC:FTWebLiteral></div>
            <div class="flLtWd125">
                <input type="text" runat="server" id="txtparam1" tabindex="3" maxlength="50"
                    class="txtboxSizeNormal" /></div>
        </div>
        <div id="divparam2" runat="server" class="row" visible="false">
            <div class="label flLtWd125 pL2 mT4"><FTWC:FTWebLiteral ID="lblparam2" runat="server" 
                    Text="Param 2:"></FTWC:FTWebLiteral></div>
            <div class="label flLtWd125">
                <input type="text" runat="server" id="txtparam2" maxlength="50" tabindex="4" class="txtboxSizeNormal" />
            </div>
        </div>
        <div id="divparam3" runat="server" class="row" visible="false">
            <div class="label flLtWd125 pL2 mT4"><FTWC:FTWebLiteral ID="lblparam3" runat="server" 
                    Text="Param 3:"></FTWC:FTWebLiteral></div>
            <div class="label flLtWd125">
                <input type="text" runat="server" id="txtparam3" maxlength="50" tabindex="5" class="txtboxSizeNormal" />
            </div>
        </div>
        <div id="divSecretQA" runat="server" visible="false">
            <div class="row">
                <div class="label flLtWd125 pL2 mT4"><FTWC:FTWebLiteral ID="lblSecretQ" runat="server" 
                        Text="Secret Question:"></FTWC:FTWebLiteral></div>
                <div class="label flLtWd125">
                    <select id="ddlSecretQuest" runat="server" tabindex="6" class="dropdownSize">
                    </select>
                </div>
            </div>
            <div class="row">
                <div class="label flLtWd125 pL2 mT4">Secret Answer:</div>
                <div class="flLtWd125">
                    <input type="password" runat="server" id="txtSecretAns" maxlength="15" tabindex="7" class="txtboxSizeNormal" autocomplete="off"  />
                </div>
            </div>
        </div>
        <div id="divChkbtn" runat="server" visible="false" class="row">
            <div class="label flLtWd125 pL2 mT4">Option:</div>
            <div class="flLtWd150"><input type="checkbox" runat="server" id="chkPwd" tabindex="8" />Password / <input type="checkbox" runat="server" id="chkPTN" value="PTN" tabindex="9" />PTN</div>
        </div>
        <div id="divCaptcha" runat="server" class="row" visible="false">
            <div class="row">
            <div class="label" id="captcha" runat="server" style="width: 500; height: 50">
                <table>
                    <tr>
                        <td>
                            <img src="<%= strJpegImagePath %>" alt="" />
                        </td>
                        <td>&nbsp;</td>
                        <td class="pT3"><img src='<%= FT.BasePage.IMAGESFolder%>passCap.gif' alt="" />  </td>
                        <td>
                            <%= objFTBLMsg.GetMessageType("ForgotPassword","76",false) %>
                        </td>
                    </tr>
                </table>
            </div>
                <div class="label flLtWd125 pL2 mT4">
                    <FTWC:FTWebLiteral ID="FTWebLiteral10" runat="server" 
                        Text="Enter the code as shown in the image:"></FTWC:FTWebLiteral>  </div>
                <div class="label flLtWd150 mT4">
                    <asp:textbox runat="server" id="txtCode" tabindex="10" cssclass="txtboxSizeNormal txtuc"></asp:textbox>
                </div>
                <div class="pL2 row stTxt mB3">
                            <FTWC:FTWebLiteral ID="FTWebLiteral9" runat="server" 
                                 Text="Note: If unable to read the code click on refresh button to reload a new image."></FTWC:FTWebLiteral>
                 </div>
            </div>
        </div>
        <div class="row mB4">
        </div>
        <div class="row">
            <div class="label flLtWd125 pL2">
            </div>
            <div class="flLtWd200">
                <FTWC:FTWebButton id="btnSubmit" runat="server" 
                Text="Submit" onclick="btnSubmit_Click" TabIndex="11" CssClass="btn"></FTWC:FTWebButton>
                <FTWC:FTWebButton id="btnClear" runat="server" 
                Text="Clear" onclick="btnClear_Click" TabIndex="12" 
                CausesValidation="False" CssClass="btn"></FTWC:FTWebButton>
                 <FTWC:FTWebButton id="btnRefresh" runat="server" Text="Refresh" 
                onclick="btnRefresh_Click" TabIndex="13" CausesValidation="False" CssClass="btn" 
                        Visible="false"></FTWC:FTWebButton>
            </div>
        </div>
          <div id="divResetPwdInfo" runat="server" class="row" visible="false">
                        
                    </div>
                    <input type="hidden" runat="server" id="hidSecretQA" />
                    <input type="hidden" runat="server" id="hidparam1" />
                    <input type="hidden" runat="server" id="hidparam2" />
                    <input type="hidden" runat="server" id="hidparam3" />
        <div class="row pL2">
            <FTWC:FTWebLabel ID="lblErrMsg" CssClass="txtbd tcR" runat="server" />
            <asp:ValidationSummary runat="server" ID="ForgotPwdValidationSummary"/>
        </div>
        <div id="divValidations" runat="server">
            <FTWC:FTWebRequiredFieldValidator ID="rfvClientID" runat="server" 
                ControlToValidate="txtClientID" Display="None" 
                ErrorMessage="Please enter User Id" SetFocusOnError="True" />
            <FTWC:FTWebRegularExpressionValidator ID="revClientID" runat="server" 
                Display="None" 
                ErrorMessage="User Id contains invalid characters" 
                ValidationExpression="(([a-zA-Z0-9]+){1,10})" 
                ControlToValidate="txtClientID" SetFocusOnError="True" />
            
            <FTWC:FTWebRequiredFieldValidator ID="rfvSecretAns" runat="server" 
                ControlToValidate="txtSecretAns" Display="None" 
                SetFocusOnError="True" ErrorMessage="Please enter Secret Answer" />
          
             <asp:CustomValidator ID="csvForgotPwd" runat="server" 
                Display="None" 
                onservervalidate="csvForgotPwd_ServerValidate" />
            <asp:CustomValidator ID="cvCheckOption" runat="server" 
                Display="None" 
                onservervalidate="cvCheckOption_ServerValidate"/>
        </div>
 </div>

          <div id="SuccessDiv" runat="server" class="box pA2" style="display:none">    
        <div class="row pT6">     
          <br /><br />                  
         <asp:Label ID="lblSuccessMsg" CssClass="txtbd tcR txtCt" runat="server"></asp:Label>        
          <br /> 
         <br /> <br />     
         </div>
         </div>
              
        <div id="divControlFooter" runat="server" class="txtCt pT6"></div>
    </div>
    </form>
</body>
</html>
