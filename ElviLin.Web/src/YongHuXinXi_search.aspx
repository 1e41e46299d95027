<%@ Page Language="C#" AutoEventWireup="true" Inherits="ElviLin.Web.YongHuXinXi_search" %>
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
            <tr><td><asp:Label ID="lab_USER_ID" runat="server" Text="编号" /></td><td><asp:TextBox ID="USER_ID" runat="server" />
                <asp:RegularExpressionValidator ID="checkLen__USER_ID" runat="server" ControlToValidate="USER_ID" ValidationExpression="^[\s\S]{0,10}$" ErrorMessage="编号太长" Display="Dynamic" Text="*" />
                <asp:RegularExpressionValidator ID="checkMatch__USER_ID" runat="server" ControlToValidate="USER_ID" ValidationExpression="^\d*$" ErrorMessage="编号须为数字" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_NAME" runat="server" Text="姓名" /></td><td><asp:TextBox ID="USER_NAME" runat="server" />
                <asp:RegularExpressionValidator ID="checkLen__USER_NAME" runat="server" ControlToValidate="USER_NAME" ValidationExpression="^[\s\S]{0,200}$" ErrorMessage="姓名太长" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PWD" runat="server" Text="密码" /></td><td><asp:TextBox ID="USER_PWD" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_EMAIL" runat="server" Text="邮箱" /></td><td><asp:TextBox ID="USER_EMAIL" runat="server" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_BIRTHDAY" runat="server" Text="生日" /></td><td><asp:TextBox ID="USER_BIRTHDAY" runat="server" />
                <asp:RegularExpressionValidator ID="checkMatch__USER_BIRTHDAY" runat="server" ControlToValidate="USER_BIRTHDAY" ValidationExpression="^\d{4}(-\d{1,2}(-\d{1,2})?)?$" ErrorMessage="生日格式为 yyyy-MM-dd" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PHOTO" runat="server" Text="相片" /></td><td><asp:FileUpload ID="USER_PHOTO" runat="server" /><asp:Label ID="lab_USER_PHOTO_file" runat="server" /><asp:LinkButton ID="btn_USER_PHOTO_file_del" runat="server" CausesValidation="false" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PHOTOS2" runat="server" Text="相片2" /></td><td><asp:FileUpload ID="USER_PHOTOS2" runat="server" /><asp:LinkButton ID="btn_USER_PHOTOS2_file" runat="server" CausesValidation="false" /><asp:LinkButton ID="btn_USER_PHOTOS2_file_del" runat="server" CausesValidation="false" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_NATION" runat="server" Text="民族" /></td><td><asp:DropDownList ID="USER_NATION" runat="server" />
                <asp:RegularExpressionValidator ID="checkLen__USER_NATION" runat="server" ControlToValidate="USER_NATION" ValidationExpression="^[\s\S]{0,10}$" ErrorMessage="民族太长" Display="Dynamic" Text="*" />
                <asp:RegularExpressionValidator ID="checkMatch__USER_NATION" runat="server" ControlToValidate="USER_NATION" ValidationExpression="^\d*$" ErrorMessage="民族须为数字" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_COUNTRY" runat="server" Text="国家" /></td><td><asp:DropDownList ID="USER_COUNTRY" runat="server" AutoPostBack="true" OnSelectedIndexChanged="USER_COUNTRY_SelectedIndexChanged" />
                <asp:RegularExpressionValidator ID="checkMatch__USER_COUNTRY" runat="server" ControlToValidate="USER_COUNTRY" ValidationExpression="^\d*$" ErrorMessage="国家须为数字" Display="Dynamic" Text="*" /></td></tr>
            <tr><td><asp:Label ID="lab_USER_PROVINCE" runat="server" Text="省份" /></td><td><asp:DropDownList ID="USER_PROVINCE" runat="server" />
                <asp:RegularExpressionValidator ID="checkMatch__USER_PROVINCE" runat="server" ControlToValidate="USER_PROVINCE" ValidationExpression="^\d*$" ErrorMessage="省份须为数字" Display="Dynamic" Text="*" /></td></tr>
        </table>
        <asp:Button ID="btnSearch" runat="server" Text="查询" OnClick="btnSearch_Click" />
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" DataKeyNames="USER_ID,USER_NAME"
            AllowPaging="true" PageSize="10" ShowFooter="true"
            OnRowDataBound="GridView1_RowDataBound" OnPageIndexChanging="GridView1_PageIndexChanging"
            OnRowEditing="GridView1_RowEditing" OnRowCancelingEdit="GridView1_RowCancelingEdit"
            OnRowUpdating="GridView1_RowUpdating" OnRowDeleting="GridView1_RowDeleting">
            <Columns>
                <asp:TemplateField HeaderText="编号">
                    <ItemTemplate><asp:Label ID="lab_USER_ID_Show" runat="server" Text='<%# Eval("USER_ID") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="姓名">
                    <ItemTemplate><asp:Label ID="lab_USER_NAME_Show" runat="server" Text='<%# Eval("USER_NAME") %>' /></ItemTemplate>
                    <EditItemTemplate><asp:TextBox ID="USER_NAME" runat="server" Text='<%# Bind("USER_NAME") %>' /></EditItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="密码">
                    <ItemTemplate><asp:Label ID="lab_USER_PWD_Show" runat="server" Text='<%# Eval("USER_PWD") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="邮箱">
                    <ItemTemplate><asp:Label ID="lab_USER_EMAIL_Show" runat="server" Text='<%# Eval("USER_EMAIL") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="生日">
                    <ItemTemplate><asp:Label ID="lab_USER_BIRTHDAY_Show" runat="server" Text='<%# Eval("USER_BIRTHDAY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="相片">
                    <ItemTemplate><asp:Label ID="lab_USER_PHOTO_Show" runat="server" Text='<%# Eval("USER_PHOTO") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="相片2">
                    <ItemTemplate><asp:Label ID="lab_USER_PHOTOS2_Show" runat="server" Text='<%# Eval("USER_PHOTOS2") is byte[] ? "data:image;base64," + Convert.ToBase64String((byte[])Eval("USER_PHOTOS2")) : "" %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="民族">
                    <ItemTemplate><asp:Label ID="lab_USER_NATION_Show" runat="server" Text='<%# Eval("USER_NATION") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="国家">
                    <ItemTemplate><asp:Label ID="lab_USER_COUNTRY_Show" runat="server" Text='<%# Eval("USER_COUNTRY") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="省份">
                    <ItemTemplate><asp:Label ID="lab_USER_PROVINCE_Show" runat="server" Text='<%# Eval("USER_PROVINCE") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate>
                        <a href='YongHuXinXi_detail.aspx?USER_ID=<%# Eval("USER_ID") %>&amp;USER_NAME=<%# Server.UrlEncode(Convert.ToString(Eval("USER_NAME"))) %>' target="_blank">查看</a>
                        <a href='YongHuXinXi_add.aspx?USER_ID=<%# Eval("USER_ID") %>&amp;USER_NAME=<%# Server.UrlEncode(Convert.ToString(Eval("USER_NAME"))) %>' target="_blank">修改</a>
                        <asp:LinkButton ID="LinkButton_Edit" runat="server" CommandName="Edit" CausesValidation="false" Text="改名" />
                        <asp:LinkButton ID="LinkButton_Del" runat="server" CommandName="Delete" CausesValidation="false" Text="删除" />
                    </ItemTemplate>
                    <EditItemTemplate>
                        <asp:LinkButton ID="LinkButton_Update" runat="server" CommandName="Update" CausesValidation="false" Text="保存" />
                        <asp:LinkButton ID="LinkButton_Cancel" runat="server" CommandName="Cancel" CausesValidation="false" Text="取消" />
                    </EditItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
