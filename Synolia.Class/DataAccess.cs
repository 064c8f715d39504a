using System;
using System.Configuration;
using System.Data;

namespace Synolia.Class
{
	/// <summary>
	/// 按配置文件(web.config)中名为 Synolia 的连接字符串存取数据:
	/// providerName 为 System.Data.OleDb 时用 OLEAccess,否则用 SQLAccess
	/// </summary>
	public class DataAccess
	{
		private DBAccess m_access=null;
		public DataAccess()
		{
			ConnectionStringSettings setting=ConfigurationManager.ConnectionStrings["Synolia"];
			if(setting.ProviderName=="System.Data.OleDb")
				m_access=new OLEAccess(setting.ConnectionString);
			else
				m_access=new SQLAccess(setting.ConnectionString);
		}

		/// <summary>
		/// 存取、返回数据表
		/// </summary>
		public DataTable CreateDataTable(string strSql)
		{
			return m_access.CreateDataTable(strSql);
		}

		/// <summary>
		/// 返回第一行中一个字段的值
		/// </summary>
		public string ExecuteSqlReturnOne(string strSql,string strField)
		{
			return m_access.ExecuteSqlReturnOne(strSql,strField);
		}
	}
}
