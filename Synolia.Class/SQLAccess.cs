/*
 * Implements DBAccess for SQL Server by running SQL text and returning a DataSet, a DataTable, one
 * trimmed field, or nothing. Each public method calls OpenConnect first and CloseConnect in
 * finally, so no connection stays open between calls. The shared m_connect field gets a new
 * SqlConnection on every call.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace Synolia.Class
{
	/// <summary>
	/// 数据库连接、存取类
	/// </summary>
	public class SQLAccess:DBAccess
	{
		private SqlConnection m_connect=null;
		/// <summary>
		/// Only the connection string is kept here; nothing is opened until a method runs.
		/// </summary>
		private string m_strConnect="";
		public SQLAccess( string strConnect )
		{
			m_connect=null;
			m_strConnect=strConnect;
		}
		~SQLAccess()
		{
		}
		private void OpenConnect()
		{
			try 
			{
				//连接到数据库
				m_connect=new SqlConnection(m_strConnect);
				m_connect.Open();
			}
			catch(Exception ex)
			{
				// Rethrows as a plain Exception that carries only the message, so the original
				// exception type is lost.
				throw new Exception(ex.Message);
			}
		}
		/// <summary>
		/// The null check covers a first call whose SqlConnection could not be created.
		/// </summary>
		private void CloseConnect()
		{
			//断开连接
			if(m_connect!=null)   m_connect.Close();
		}

		/// <summary>
		/// 存取、返回数据集
		/// </summary>
		override public DataSet CreateDataSet(string strSql,string tbName)
		{	
			
			try
			{
				OpenConnect();
				SqlDataAdapter adapter=new SqlDataAdapter(strSql,m_connect);
				DataSet dataSet=new DataSet();
                adapter.Fill(dataSet, tbName);
				return dataSet;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				CloseConnect();
			}
		}

		/// <summary>
		/// 存取、返回数据表
		/// </summary>
		override public DataTable CreateDataTable(string strSql)
		{	
			
			try
			{
				OpenConnect();
				SqlDataAdapter adapter=new SqlDataAdapter(strSql,m_connect);
				DataSet dataSet=new DataSet();
				adapter.Fill(dataSet);
				// If the SQL returns no result set, Tables[0] throws, and the catch rethrows it as
				// an Exception.
				return dataSet.Tables[0];
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				CloseConnect();
			}
		}

		/// <summary>
		/// 执行语句 (因为是操作所以可能产生错误,应Exception处理)
		/// </summary>
		override public void   ExecuteSql(string strSql)
		{
			try 
			{
				OpenConnect();
				SqlCommand command=new SqlCommand(strSql,m_connect);
				command.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException ex)
			{
				// Only SqlException is wrapped; any other exception passes through unchanged,
				// after CloseConnect.
				throw new Exception(ex.Message);
			}
			finally
			{
				CloseConnect();
			}
		}

		/// <summary>
		/// 执行语句 
		/// </summary>
		override public string  ExecuteSqlReturnOne(string strSql,string strField)
		{
			string re="";
			
			try 
			{
				OpenConnect();
				SqlDataAdapter adapter=new SqlDataAdapter(strSql,m_connect);
				DataSet dataSet=new DataSet();
				adapter.Fill(dataSet,"tmp");
                // Without a row the result stays an empty string; a first-row value " 42 " comes
                // back as "42".
                if (dataSet.Tables["tmp"].Rows.Count > 0) re = dataSet.Tables["tmp"].Rows[0][strField].ToString().Trim();
				dataSet.Clear();
			}
            catch (System.Data.SqlClient.SqlException ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				CloseConnect();
			}
			return re;
		}
	}
}
