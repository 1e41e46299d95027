<%@ Page Language="C#" AutoEventWireup="true" Inherits="ElviLin.Web.YongHuXinXi_detail" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
    <script type="text/javascript" src="js/belrera.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <table>
            <tr><td><asp:Label ID="lab_USER_ID" runat="server" Text="编号" /></td><td><asp:Label ID="lab_USER_ID_Show" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_NAME" runat="server" Text="姓名" /></td><td><asp:Label ID="lab_USER_NAME_Show" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PWD" runat="server" Text="密码" /></td><td><asp:Label ID="lab_USER_PWD_Show" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_EMAIL" runat="server" Text="邮箱" /></td><td><asp:Label ID="lab_USER_EMAIL_Show" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_BIRTHDAY" runat="server" Text="生日" /></td><td><asp:Label ID="lab_USER_BIRTHDAY_Show" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PHOTO" runat="server" Text="相片" /></td><td><asp:Label ID="lab_USER_PHOTO_Show" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PHOTOS2" runat="server" Text="相片2" /></td><td><asp:Label ID="lab_USER_PHOTOS2_Show" runat="server" /><asp:LinkButton ID="btn_USER_PHOTOS2_file" runat="server" OnClick="btn_USER_PHOTOS2_file_Click" Text="下载文件" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_NATION" runat="server" Text="民族" /></td><td><asp:Label ID="lab_USER_NATION_Show" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_COUNTRY" runat="server" Text="国家" /></td><td><asp:Label ID="lab_USER_COUNTRY_Show" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PROVINCE" runat="server" Text="省份" /></td><td><asp:Label ID="lab_USER_PROVINCE_Show" runat="server" /></td></tr>
        </table>
    </form>
</body>
</html>
