/*
 * Builds an HTML table of article entries for one category during page load, and Render only
 * writes out that markup. OnLoad picks a category id, finds the mms value for detail links, and
 * queries up to Col*Row displayed and passed articles. The query covers that category and its
 * direct child categories. Each record's values fill a copy of Template, and the filled copies are
 * laid out Col cells per table row. Render writes whatever Text holds, so the markup depends on
 * OnLoad having run first.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Data;
using System.Text.RegularExpressions;
using Synolia.Class;

namespace Synolia.Control{
	//可以操作文章列表
	[DefaultProperty("Text"),ToolboxData("<{0}:NavigationList runat=server></{0}:NavigationList>")]
	public class NavigationList : System.Web.UI.WebControls.WebControl
	{
		#region 属性
		private string _mms="";
		[Category("Appearance"),DefaultValue(""),Bindable(true)]
		public string MMS
		{
			get{return _mms;}
			set{_mms = value;}
		}
		private string _ClassID="";
		private string _Template="";
		private int _col = 1;
		public int Length
		{
			get{return _length;}
			set{_length = value;}
		}
		private int _row = 10;
		private int _type = 0;
		private int _length = 0;
		private bool _follow = false;
		public bool Follow
		{
			get{return _follow;}
			set{_follow = value;}
		}
		private string _text;
		public string Text
		{
			get{return _text;}
			set{_text = value;}
		}
		/// <summary>
		/// 对象的唯一标识
		/// </summary>
		public string ClassID
		{
			get{return _ClassID;}
			set{_ClassID = value;}
		}
		/// <summary>
		/// 控制显示记录的行数
		/// </summary>
		public int Row
		{
			get{return _row;}
			set{_row = value;}
		}
		/// <summary>
		/// 用于控制一行中有几列
		/// </summary>
		public int Col
		{
			get{return _col;}
			set{_col = value;}
		}
		/// <summary>
		/// 文章的类型
		/// </summary>
		public int Type
		{
			get{return _type;}
			set{_type = value;}
		}

		/// <summary>
		/// 模板
		/// #Class#为分类 #Link#为连接 #Title# 为标题 #ActDatetime# 为时间 #Introduction# 为概要 #Photo#为图片
		/// </summary>
		public string Template
		{
			get{return _Template;}
			set{_Template = value;}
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

			// An empty ClassID stops before any query, and the message set here is what Render
			// outputs.
			if(ClassID.Length==0)
			{
				Text = "文章的栏目ID不能为空";
				return ;
			}
			string sql="";
			string param="";
			string mms="";
			string ClassName="";
			string link="";
			string Title="";
			string ActDatetime="";
			string Introduction="";
			string Photo="";
			string rows="";
			string tag="";
			string SubID="0";
			long number;
			DataAccess da = new DataAccess();
			//获取文章的信息
			SubID = ClassID;
			// The request SubID replaces ClassID only when Follow is set and the request carries
			// both mms and SubID.
			if(this.Follow&&System.Web.HttpContext.Current.Request["mms"]!=null&&System.Web.HttpContext.Current.Request["SubID"]!=null)
				//跟随指定的将显示文章的详细内容SubID就是文章的ID
				SubID = System.Web.HttpContext.Current.Request["SubID"];
			// A request value that does not parse as a long is replaced by ClassID before it is
			// put into the SQL strings below.
			if(!long.TryParse(SubID,out number)) SubID = ClassID;

			sql = string.Format("select * from T_Class where ID={0}",SubID);
			#region 获取详细信息的MMS //没有参数则需要设置参数
			// The category's ArticleDetail column takes priority. Otherwise the request mms plus
			// "_detail" is used, but only when the MMS property is empty; failing that, MMS itself
			// is used.
			if(da.ExecuteSqlReturnOne(sql,"ArticleDetail")!="")
				mms = da.ExecuteSqlReturnOne(sql,"ArticleDetail");
			else if(MMS == ""&&System.Web.HttpContext.Current.Request["mms"]!=null)
				mms = System.Web.HttpContext.Current.Request["mms"]+"_detail";
			else 
				mms = MMS ;
			#endregion
			#region 判断参数的值 并生成 Param
			// A SubID of "0" adds no category filter. With SubID 5, the filter matches articles in
			// category 5 or in any category whose ParentID is 5.
			if(SubID != "0") 
			{
				if(param!="") param+=" and ";
				param += string.Format("a.ClassID in (select ID from T_Class where ParentID={0} or ID={0})",SubID);
			}
			if(Type!=0) 
			{
				if(param!="") param+=" and ";
				param += string.Format("a.Attribute='{0}'",Type);
			}
			#endregion
			// The record count is the grid size; for example, Col 3 and Row 10 fetch at most 30
			// articles.
			sql=string.Format("select top {0} a.*, b.Name as ClassName from T_Article a, T_Class b where a.Display='1' and a.Passed='1' and a.ClassID = b.ID",Col*Row);

			if(param!="") sql+=" and "+param;
			sql+=" order by a.OrderNumber desc, a.ActDatetime desc";
			DataTable dt = da.CreateDataTable(sql);
			// The table starts with a row holding one empty cell. At i = 0 that row is closed and
			// a new one opened, and every Col records another row starts.
			rows ="<tr><td></td>";
			for(int i =0;i<dt.Rows.Count;i++)
			{
				if(i%Col==0) rows+="</tr><tr>";
				ClassName = string.Format("<a href='?mms={0}&ClassID={1}'>{2}</a>","Page^Search",dt.Rows[i]["ClassID"].ToString(),dt.Rows[i]["ClassName"].ToString());
				link = dt.Rows[i]["Link"].ToString();
				// A non-empty Link column is used as is. Otherwise the link keeps the control's
				// ClassID, passes the record's category as SubID and the article as ID.
				if(link == "")
					link = string.Format("?mms={0}&ClassID={1}&SubID={2}&ID={3}",System.Web.HttpUtility.HtmlAttributeEncode(mms),ClassID,dt.Rows[i]["ClassID"].ToString(),dt.Rows[i]["ID"].ToString());
				Title = dt.Rows[i]["Title"].ToString();
				ActDatetime = string.Format("{0:yyyy-MM-dd}",dt.Rows[i]["ActDatetime"]);
				Introduction = dt.Rows[i]["Introduction"].ToString();
				Photo = dt.Rows[i]["Photo"].ToString();
				if(Photo=="") Photo="none.jpg";
				// A Length of 0 disables truncation. With Length 5, an 8-character title becomes
				// its first 5 characters followed by "...".
				if(Length>0 && Title.Length>Length) Title = Title.Substring(0,Length)+"...";
				tag= Template;
				// Placeholders match case-insensitively. The evaluator lambdas insert values
				// literally, so a "$" in a title is not read as a substitution pattern.
				tag=Regex.Replace(tag,"#class#",m=>ClassName,RegexOptions.IgnoreCase);
				tag=Regex.Replace(tag,"#link#",m=>link,RegexOptions.IgnoreCase);
				tag=Regex.Replace(tag,"#title#",m=>Title,RegexOptions.IgnoreCase);
				tag=Regex.Replace(tag,"#actdatetime#",m=>ActDatetime,RegexOptions.IgnoreCase);
				tag=Regex.Replace(tag,"#introduction#",m=>Introduction,RegexOptions.IgnoreCase);
				tag=Regex.Replace(tag,"#photo#",m=>Photo,RegexOptions.IgnoreCase);
				rows+=string.Format("<td>{0}</td>",tag);

			}
			rows+="</tr>";
			Text = string.Format("<table width='100%' border=0 cellpadding=0 cellspacing=0>{0}</table>",rows);
		
		}
		#endregion

	}
}
