/*
 * Builds a menu of links to the displayed child categories of one parent category during page
 * load, and Render writes the result. With Follow set, the parent id comes from the request: SubID
 * is used when the request ClassID is "0", otherwise the request ClassID is used. A value that
 * does not parse as a long falls back to the ClassID property. Type 0 gives an inline list
 * separated by "|", and Type 1 gives a one-cell table per entry.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web.UI;
using Synolia.Class;

namespace Synolia.Control{
	[DefaultProperty("Text"), ToolboxData("<{0}:NavigationMenu runat=server></{0}:NavigationMenu>")]
	public class NavigationMenu : System.Web.UI.WebControls.WebControl
	{

		#region 属性
		private bool _follow = false;
		[Category("Appearance"),DefaultValue(""),Bindable(true)]
		public bool Follow
		{
			get{return _follow;}
			set{_follow = value;}
		}
		private int _type = 0;
		public int Type
		{
			get{return _type;}
			set{_type = value;}
		}
		private string _mms="";
		public string MMS
		{
			get{return _mms;}
			set{_mms = value;}
		}
		private string _ClassID="0";
		/// <summary>
		/// 直接显示的子节点
		/// </summary>
		public string ClassID
		{
			get{return _ClassID;}
			set{_ClassID = value;}
		}
		private int _count = 10;
		/// <summary>
		/// 直接显示的子节点
		/// </summary>
		public int Count
		{
			get{return _count;}
			set{_count = value;}
		}
		private string _text = "";
		public string Text
		{
			get{return _text;}
			set{_text = value;}
		}
		#endregion

		#region 重载控件
		//渲染控件
		protected override void Render(HtmlTextWriter output)
		{
			output.Write(Text);
		}

		//加载时对控件进行定位
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);

			if(ClassID.Length==0)
			{
				Text = "文章的栏目ID不能为空";
				return ;
			}
		
			string sql="";
			string currentID="";
			string mms="";
			string SubID="0";
			string ClassName="";
			string link="";
			string menu = "";
			string ParentID="";
			string tmpmenu="";
			long number;
			DataAccess da = new DataAccess();
			SubID = ClassID;
			if(Follow&&object.Equals(System.Web.HttpContext.Current.Request["ClassID"],"0")&&System.Web.HttpContext.Current.Request["SubID"]!=null)
				SubID = System.Web.HttpContext.Current.Request["SubID"];
			else if(Follow&&System.Web.HttpContext.Current.Request["ClassID"]!=null)
				SubID = System.Web.HttpContext.Current.Request["ClassID"];
			if(!long.TryParse(SubID,out number)) SubID = ClassID;
			// Count caps how many child categories are listed, in OrderNumber order.
			sql=string.Format("select top {0} * from T_Class where Display='1' and ParentID={1} order by OrderNumber",Count,SubID);
			DataTable dt =	da.CreateDataTable(sql);
			if(MMS == ""&&System.Web.HttpContext.Current.Request["mms"]!=null)
			{
				mms = System.Web.HttpContext.Current.Request["mms"];
				// The value is lowercased and "_detail" is stripped, so menu links lead back to
				// list pages rather than detail pages.
				mms = mms.ToLower().Replace("_detail","");
			}
			else
				mms = MMS ;
			// The request SubID marks which entry is highlighted in red.
			if(System.Web.HttpContext.Current.Request["SubID"]!=null)currentID = System.Web.HttpContext.Current.Request["SubID"];
			// Any Type other than 0 or 1 leaves the format empty, so every entry formats to "" and
			// Text ends up empty.
			if(Type==0)
				tmpmenu="&nbsp;<a href='{0}' target='{1}'>{2}</a>&nbsp;|";
			else if(Type==1)
				tmpmenu="<table width='100%' border=0><tr><td><a href='{0}' target='{1}'>{2}</a><br></td></tr></table>";
			Text="";
			for(int i=0;i<dt.Rows.Count;i++)
			{
				SubID = dt.Rows[i]["ID"].ToString();
				link = dt.Rows[i]["Link"].ToString();
				ClassName = dt.Rows[i]["Name"].ToString();
				ParentID = dt.Rows[i]["ParentID"].ToString();
				if(currentID==SubID)
					ClassName =string.Format("<font color='#FF0000'>{0}</font>",ClassName);
				if(link == "")
				{
					// Internal links pass the row's ParentID as ClassID and its own ID as SubID,
					// and open in the same window. A stored Link opens in a new one.
					link = string.Format("?mms={0}&ClassID={1}&SubID={2}",System.Web.HttpUtility.HtmlAttributeEncode(mms),ParentID,SubID);
					link = string.Format(tmpmenu,link,"_self",ClassName);
				}
				else
					link = string.Format(tmpmenu,link,"_blank",ClassName);
				menu+=link;
			}
			//肯只能标准菜单样式
			if(Type==0 && menu.Length>0) menu=menu.Substring(0,menu.Length-1);
			Text =  menu;
		}

		#endregion
	}
}
