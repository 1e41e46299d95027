<%@ Page Language="C#" AutoEventWireup="true" Inherits="ElviLin.Web.YongHuXinXi_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
    <script type="text/javascript" src="js/belrera.js"></script>
    <script type="text/javascript" src="node_modules/my97datepicker/WdatePicker.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <asp:ValidationSummary ID="ValidationSummary_Input" runat="server" />
        <table>
            <tr><td><asp:Label ID="lab_USER_NAME" runat="server" Text="姓名" /></td><td><asp:TextBox ID="USER_NAME" runat="server" />
                <asp:RequiredFieldValidator ID="checkEmpty__USER_NAME" runat="server" ControlToValidate="USER_NAME" ErrorMessage="姓名不能为空" Display="Dynamic" Text="*" />
                <asp:RegularExpressionValidator ID="checkLen__USER_NAME" runat="server" ControlToValidate="USER_NAME" ValidationExpression="^[\s\S]{0,200}$" ErrorMessage="姓名太长" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PWD" runat="server" Text="密码" /></td><td><asp:TextBox ID="USER_PWD" runat="server" TextMode="Password" />
                <asp:RegularExpressionValidator ID="checkLen__USER_PWD" runat="server" ControlToValidate="USER_PWD" ValidationExpression="^[\s\S]{0,50}$" ErrorMessage="密码太长" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_EMAIL" runat="server" Text="邮箱" /></td><td><asp:TextBox ID="USER_EMAIL" runat="server" />
                <asp:RegularExpressionValidator ID="checkLen__USER_EMAIL" runat="server" ControlToValidate="USER_EMAIL" ValidationExpression="^[\s\S]{0,50}$" ErrorMessage="邮箱太长" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_BIRTHDAY" runat="server" Text="生日" /></td><td><asp:TextBox ID="USER_BIRTHDAY" runat="server" />
                <asp:RegularExpressionValidator ID="checkLen__USER_BIRTHDAY" runat="server" ControlToValidate="USER_BIRTHDAY" ValidationExpression="^[\s\S]{0,23}$" ErrorMessage="生日太长" Display="Dynamic" Text="*" />
                <asp:RegularExpressionValidator ID="checkMatch__USER_BIRTHDAY" runat="server" ControlToValidate="USER_BIRTHDAY" ValidationExpression="^\d{4}-\d{1,2}-\d{1,2}$" ErrorMessage="生日格式为 yyyy-MM-dd" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PHOTO" runat="server" Text="相片" /></td><td><asp:FileUpload ID="USER_PHOTO" runat="server" /><asp:Label ID="lab_USER_PHOTO_file" runat="server" /><asp:LinkButton ID="btn_USER_PHOTO_file_del" runat="server" CausesValidation="false" OnCommand="btn_USER_PHOTO_file_del_Command" />
                <asp:RegularExpressionValidator ID="checkLen__USER_PHOTO" runat="server" ControlToValidate="USER_PHOTO" ValidationExpression="^[\s\S]{0,255}$" ErrorMessage="相片文件名太长" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PHOTOS2" runat="server" Text="相片2" /></td><td><asp:FileUpload ID="USER_PHOTOS2" runat="server" /><asp:LinkButton ID="btn_USER_PHOTOS2_file" runat="server" CausesValidation="false" OnClick="btn_USER_PHOTOS2_file_Click" /><asp:LinkButton ID="btn_USER_PHOTOS2_file_del" runat="server" CausesValidation="false" OnClick="btn_USER_PHOTOS2_file_del_Click" />
                <asp:RegularExpressionValidator ID="checkLen__USER_PHOTOS2" runat="server" ControlToValidate="USER_PHOTOS2" ValidationExpression="^[\s\S]{0,255}$" ErrorMessage="相片2文件名太长" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_NATION" runat="server" Text="民族" /></td><td><asp:DropDownList ID="USER_NATION" runat="server" />
                <asp:RequiredFieldValidator ID="checkEmpty__USER_NATION" runat="server" ControlToValidate="USER_NATION" ErrorMessage="请选择民族" Display="Dynamic" Text="*" />
                <asp:RegularExpressionValidator ID="checkLen__USER_NATION" runat="server" ControlToValidate="USER_NATION" ValidationExpression="^[\s\S]{0,10}$" ErrorMessage="民族太长" Display="Dynamic" Text="*" />
                <asp:RegularExpressionValidator ID="checkMatch__USER_NATION" runat="server" ControlToValidate="USER_NATION" ValidationExpression="^\d*$" ErrorMessage="民族须为数字" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_COUNTRY" runat="server" Text="国家" /></td><td><asp:DropDownList ID="USER_COUNTRY" runat="server" AutoPostBack="true" OnSelectedIndexChanged="USER_COUNTRY_SelectedIndexChanged" />
                <asp:RegularExpressionValidator ID="checkLen__USER_COUNTRY" runat="server" ControlToValidate="USER_COUNTRY" ValidationExpression="^[\s\S]{0,10}$" ErrorMessage="国家太长" Display="Dynamic" Text="*" />
                <asp:RegularExpressionValidator ID="checkMatch__USER_COUNTRY" runat="server" ControlToValidate="USER_COUNTRY" ValidationExpression="^\d*$" ErrorMessage="国家须为数字" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PROVINCE" runat="server" Text="省份" /></td><td><asp:DropDownList ID="USER_PROVINCE" runat="server" />
                <asp:RegularExpressionValidator ID="checkLen__USER_PROVINCE" runat="server" ControlToValidate="USER_PROVINCE" ValidationExpression="^[\s\S]{0,10}$" ErrorMessage="省份太长" Display="Dynamic" Text="*" />
                <asp:RegularExpressionValidator ID="checkMatch__USER_PROVINCE" runat="server" ControlToValidate="USER_PROVINCE" ValidationExpression="^\d*$" ErrorMessage="省份须为数字" Display="Dynamic" Text="*" /></td></tr>
        </table>
        <asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
