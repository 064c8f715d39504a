using System;
using System.Web;
using System.Data;
using System.Data.OleDb;

namespace Synolia.Class
{
	/// <summary>
	/// 数据库连接、存取类
	/// </summary>
	public class OLEAccess:DBAccess
	{
		/// <summary>
		/// Made once in the constructor and reused by every call. Fill opens the closed connection
		/// and closes it again; ExecuteSql opens it and closes it in finally.
		/// </summary>
		private OleDbConnection m_connect=null;
		public OLEAccess( string strConnect )
		{
			m_connect=new OleDbConnection(strConnect);
		}
		~OLEAccess()
		{
		}

		/// <summary>
		/// 存取、返回数据集
		/// </summary>
		override public DataSet CreateDataSet(string strSql,string tbName)
		{	
			
			try
			{
				OleDbDataAdapter adapter=new OleDbDataAdapter(strSql,m_connect);
				DataSet dataSet=new DataSet();
                adapter.Fill(dataSet, tbName);
				return dataSet;
			}
			catch (Exception ex)
			{
				// Callers get a plain Exception that carries only the original message.
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 存取、返回数据表
		/// </summary>
		override public DataTable CreateDataTable(string strSql)
		{	
			
			try
			{
				OleDbDataAdapter adapter=new OleDbDataAdapter(strSql,m_connect);
				DataSet dataSet=new DataSet();
				adapter.Fill(dataSet);
				return dataSet.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		/// <summary>
		/// 执行语句 (因为是操作所以可能产生错误,应Exception处理)
		/// </summary>
		override public void   ExecuteSql(string strSql)
		{
			// The catch matches only SqlException, which the OLE DB provider does not raise, so
			// its errors reach the caller unchanged.
			try 
			{
				m_connect.Open();
				OleDbCommand command=new OleDbCommand(strSql,m_connect);
				command.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				m_connect.Close();
			}
		}

        /// <summary>
        /// 执行语句 
        /// </summary>
        override public string ExecuteSqlReturnOne(string strSql, string strField)
        {
            string re = "";

            try
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter(strSql, m_connect);
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet, "tmp");
                // Gives an empty string when there are no rows. Otherwise it returns the first
                // row's field, trimmed.
                if (dataSet.Tables["tmp"].Rows.Count > 0) re = dataSet.Tables["tmp"].Rows[0][strField].ToString().Trim();
                dataSet.Clear();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                throw new Exception(ex.Message);
            }
            return re;
        }

	}
}
