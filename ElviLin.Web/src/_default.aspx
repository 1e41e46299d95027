<%@ Page Language="C#" AutoEventWireup="true" Inherits="ElviLin.Web._Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>用户信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a href="YongHuXinXi_list.aspx">用户信息列表</a></li>
            <li><a href="YongHuXinXi_search.aspx">用户信息查询</a></li>
            <li><a href="YongHuXinXi_add.aspx">新增用户信息</a></li>
        </ul>
    </form>
</body>
</html>
