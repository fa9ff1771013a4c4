/*
 * Writes one error record through the VS_Errors_Add stored procedure, passing title, source,
 * message, form, user, department and query-string values as named parameters.
 */
using System;
using System.Data.SqlClient;

using Bramero.Base.Data;


namespace Bramero.Vision.Lib.Data
{
	public sealed class dtVS_Errors
	{

		#region Methods accessors

		static public void DB_Add(string _Title, string _ErrSource, string _ErrMessage, string _FormID, string _UserID, string _DepID, string _QS)
		{
			// Each null argument becomes DBNull.Value so SQL receives NULL; the cast to object
			// gives both branches of the conditional a common type.
			SqlParameter[] Params = new SqlParameter[] {new SqlParameter( "@Title", _Title==null?System.DBNull.Value:(System.Object)(_Title) ),
				new SqlParameter( "@ErrSource", _ErrSource==null?System.DBNull.Value:(System.Object)(_ErrSource) ),
				new SqlParameter( "@ErrMessage", _ErrMessage==null?System.DBNull.Value:(System.Object)(_ErrMessage) ),
				new SqlParameter( "@FormID", _FormID==null?System.DBNull.Value:(System.Object)(_FormID) ),
				new SqlParameter( "@UserID", _UserID==null?System.DBNull.Value:(System.Object)(_UserID) ),
				new SqlParameter( "@DepID", _DepID==null?System.DBNull.Value:(System.Object)(_DepID) ),
				new SqlParameter( "@QS", _QS==null?System.DBNull.Value:(System.Object)(_QS) )};
			DataReader.MSSQL_DB_Update("VS_Errors_Add", Params);
		}

		#endregion // Methods accessors
	}
}
