<%@ Page Language="C#" %>
<%@ Register TagPrefix="syn" Namespace="Synolia.Control" Assembly="Synolia.Control" %>
<html>
<head><meta charset="utf-8"><title>Synolia.Control 示例</title></head>
<body>
	<p><a href="Default.aspx">首页</a> |
	<syn:NavigationMenu id="menu" runat="server" ClassID="0" Follow="true" Type="0" /></p>
	<syn:NavigationList id="list" runat="server" ClassID="0" Follow="true" Col="2" Row="5" Length="10"
		Template="<b><a href='#link#'>#title#</a></b> [#class#] #actdatetime#<br><img src='#photo#' alt=''> #introduction#" />
</body>
</html>
