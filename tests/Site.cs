using System;
using System.Configuration;
using System.IO;
using System.Runtime.CompilerServices;
using System.Web;

// Outside a hosted site Mono's System.Web reads no web.config once HttpContext is used; these are the paths and
// the mark that a host sets, so that the configuration comes from tests/web.config as a site's does.
static class Site
{
	public static readonly string ConnectionString;

	static Site()
	{
		AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
		AppDomain.CurrentDomain.SetData(".appVPath", "/");
		AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
		RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
		ConnectionString = ConfigurationManager.ConnectionStrings["Synolia"].ConnectionString;
	}

	// The site's page requested with this query string.
	public static void Request(string strQuery)
	{
		HttpContext.Current = new HttpContext(new HttpRequest("Default.aspx", "http://localhost/Default.aspx", strQuery), new HttpResponse(new StringWriter()));
	}
}
