<%@ Page Language="C#" Inherits="Preferences_addPermissionGroup" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Permission Group</title></head>
<body>
<form id="frmAddPermissionGroup" runat="server">
<h1><asp:Label ID="Label1" runat="server" /></h1>
<p><asp:Label ID="Label2" runat="server" /> <asp:TextBox ID="txtPermissionGroupID" runat="server" /> <asp:Label ID="lbTextID" runat="server" />
<asp:CompareValidator runat="server" ControlToValidate="txtPermissionGroupID" Operator="DataTypeCheck" Type="Integer" Text="Not a number!!!" /></p>
<p><asp:Label ID="Label3" runat="server" /> <asp:TextBox ID="txtNameEn" runat="server" /></p>
<p><asp:Label ID="Label4" runat="server" /> <asp:TextBox ID="txtNameTh" runat="server" /></p>
<p><asp:Label ID="Label5" runat="server" /> <asp:TextBox ID="txtOrderNo" runat="server" />
<asp:CompareValidator runat="server" ControlToValidate="txtOrderNo" Operator="DataTypeCheck" Type="Integer" Text="Not a number!!!" /></p>
<p><asp:Label ID="Label7" runat="server" Text="Status" />
<asp:RadioButton ID="radioEnable" runat="server" GroupName="Activated" Text="Enable" />
<asp:RadioButton ID="radioDisable" runat="server" GroupName="Activated" Text="Disable" /></p>
<p><asp:Button ID="btnSubmit" runat="server" OnClick="btnSubmit_Click" />
<input type="button" id="btnCancel" runat="server" onclick="history.back()" /></p>
<p><asp:Label ID="Label6" runat="server" /></p>
</form>
</body>
</html>
