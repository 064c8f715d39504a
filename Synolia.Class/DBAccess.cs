/*
 * Abstract base for database access: DataAccess picks the SQLAccess or OLEAccess subclass from the
 * configured provider and forwards its calls to it.
 */
using System;
using System.Data;

namespace Synolia.Class
{
	/// <summary>
	/// 数据库存取基类,SQLAccess 与 OLEAccess 各自实现
	/// </summary>
	public abstract class DBAccess
	{
		abstract public DataSet CreateDataSet(string strSql,string tbName);
		abstract public DataTable CreateDataTable(string strSql);
		abstract public void   ExecuteSql(string strSql);
		abstract public string ExecuteSqlReturnOne(string strSql,string strField);
	}
}
