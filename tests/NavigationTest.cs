/*
 * Checks NavigationMenu and NavigationList output against exact HTML, so each assertion covers how
 * the query string and the control's properties shape its data and markup.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using Synolia.Control;
using Xunit;

// Each control is loaded and rendered as a page does it, with the request's query string in HttpContext.Current.
public class NavigationTest
{
	private static string Show(WebControl control, string strQuery)
	{
		Site.Request(strQuery);
		// OnLoad is protected on System.Web.UI.Control, so it is reached by reflection; it runs
		// after Site.Request so that HttpContext.Current already holds the query string.
		typeof(System.Web.UI.Control).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		StringWriter writer = new StringWriter();
		control.RenderControl(new HtmlTextWriter(writer));
		return writer.ToString();
	}

	[Fact]
	public void MenuListsShownChildrenAndOpensOwnLinkInNewWindow()
	{
		// With no query, items are joined by a bar; each links by ClassID and SubID in the same
		// window, except one with its own URL, which opens in a new window.
		Assert.Equal("&nbsp;<a href='?mms=&ClassID=0&SubID=1' target='_self'>新闻中心</a>&nbsp;|"
			+ "&nbsp;<a href='?mms=&ClassID=0&SubID=2' target='_self'>产品展示</a>&nbsp;|"
			+ "&nbsp;<a href='https://www.example.com/' target='_blank'>合作伙伴</a>&nbsp;",
			Show(new NavigationMenu(), ""));
	}

	[Fact]
	public void MenuFollowsRequestAndMarksCurrentClass()
	{
		// With Follow, the request's ClassID=1 picks the children listed, Type=1 gives each its
		// own table, and the one matching SubID=12 is shown in red.
		Assert.Equal("<table width='100%' border=0><tr><td><a href='?mms=news&ClassID=1&SubID=11' target='_self'>公司新闻</a><br></td></tr></table>"
			+ "<table width='100%' border=0><tr><td><a href='?mms=news&ClassID=1&SubID=12' target='_self'><font color='#FF0000'>行业动态</font></a><br></td></tr></table>",
			Show(new NavigationMenu { Follow = true, Type = 1 }, "mms=News_Detail&ClassID=1&SubID=12"));
		Assert.Contains(">软件产品</a>", Show(new NavigationMenu { Follow = true }, "ClassID=0&SubID=2"));
		// A class ID that is not a number falls back to the control's own ClassID.
		Assert.Contains(">新闻中心</a>", Show(new NavigationMenu { Follow = true }, "ClassID=1%20or%201=1"));
	}

	[Fact]
	public void ListLaysOutShownAndPassedArticlesByTemplate()
	{
		// Length=6 cuts a longer title to six characters plus an ellipsis, and Col=2 puts two
		// cells in a row; a missing photo shows none.jpg, and an article with its own URL links
		// there.
		NavigationList list = new NavigationList { ClassID = "1", Col = 2, Row = 2, Length = 6, Template = "#Title#|#Class#|#ActDatetime#|#Photo#|#Link#" };
		Assert.Equal("<table width='100%' border=0 cellpadding=0 cellspacing=0><tr><td></td></tr><tr>"
			+ "<td>公司成立十周...|<a href='?mms=Page^Search&ClassID=11'>公司新闻</a>|2026-11-02|news1.jpg|?mms=&ClassID=1&SubID=11&ID=1</td>"
			+ "<td>行业年度报告...|<a href='?mms=Page^Search&ClassID=12'>行业动态</a>|2026-11-20|none.jpg|?mms=&ClassID=1&SubID=12&ID=2</td></tr><tr>"
			+ "<td>媒体报道|<a href='?mms=Page^Search&ClassID=1'>新闻中心</a>|2026-10-15|none.jpg|https://www.example.com/report</td></tr></table>",
			Show(list, ""));
	}

	[Fact]
	public void ListFollowsRequestByTypeWithArticleDetail()
	{
		// Placeholders are matched in lower case too, and the request's SubID=2 selects the
		// article shown.
		NavigationList list = new NavigationList { ClassID = "1", Follow = true, Type = 1, Template = "#title# #link#" };
		Assert.Equal("<table width='100%' border=0 cellpadding=0 cellspacing=0><tr><td></td></tr><tr>"
			+ "<td>新版管理软件上市 ?mms=product_detail&ClassID=1&SubID=21&ID=6</td></tr></table>",
			Show(list, "mms=page&SubID=2"));
	}

	[Fact]
	public void EmptyClassIDIsReportedWithoutQuerying()
	{
		// An empty ClassID, whether set here or left by default on NavigationList, returns only
		// the message.
		Assert.Equal("文章的栏目ID不能为空", Show(new NavigationMenu { ClassID = "" }, ""));
		Assert.Equal("文章的栏目ID不能为空", Show(new NavigationList(), ""));
	}
}
