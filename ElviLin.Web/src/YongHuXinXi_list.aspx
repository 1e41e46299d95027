<%@ Page Language="C#" AutoEventWireup="true" Inherits="ElviLin.Web.YongHuXinXi_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title></title>
    <script type="text/javascript" src="js/belrera.js"></script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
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
