/*
 * Passes user reads and writes to one DAL_USER object, and in GetModelList builds Model_USER lists
 * from query rows. Exists, Delete and GetModel take both a user ID and a user name and send the
 * two to the DAL together. GetModelList copies text columns directly. It parses numeric and date
 * columns only when they are not empty, so null cells leave their defaults.
 */
namespace ElviLin.BLL
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using ElviLin.Model;
	public class BLL_USER
	{

		private readonly ElviLin.DAL.DAL_USER dal_USER=new ElviLin.DAL.DAL_USER();
		public BLL_USER()
		{}

		#region  BasicMethod

		public bool Exists(int? USER_ID,string USER_NAME)
		{
			return dal_USER.Exists(USER_ID,USER_NAME);
		}

		public void Add(ElviLin.Model.Model_USER model)
		{
			dal_USER.Add(model);
		}

		public void Update(ElviLin.Model.Model_USER model)
		{
			dal_USER.Update(model);
		}

		public void Delete(int? USER_ID,string USER_NAME)
		{
			
			dal_USER.Delete(USER_ID,USER_NAME);
		}
		public ElviLin.Model.Model_USER GetModel(int? USER_ID,string USER_NAME)
		{
			
			return dal_USER.GetModel(USER_ID,USER_NAME);
		}

		public DataSet GetDataSet(string strWhere)
		{
			return dal_USER.GetDataSet(strWhere);
		}
		public DataSet GetDataSet()
		{
			return GetDataSet("");
		}
		public DataTable GetDataTable(string strWhere)
		{
			return dal_USER.GetDataTable(strWhere);
		}

		public DataTable GetDataTable(string strWhere, string strOrder)
		{
			return dal_USER.GetDataTable(strWhere, strOrder);
		}

		public DataTable GetDataTable()
		{
			return GetDataTable("");
		}
		public List<ElviLin.Model.Model_USER> GetModelList(string strWhere)
		{
			DataSet ds = dal_USER.GetDataSet(strWhere);
			List<ElviLin.Model.Model_USER> modelList = new List<ElviLin.Model.Model_USER>();
			int rowsCount = ds.Tables[0].Rows.Count;
			if (rowsCount > 0)
			{
				ElviLin.Model.Model_USER model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new ElviLin.Model.Model_USER();
                    DataRow dr = ds.Tables[0].Rows[n];
					if(dr["USER_ID"].ToString()!="")
					{
						model.USER_ID=int.Parse(dr["USER_ID"].ToString());
					}
					model.USER_NAME=dr["USER_NAME"].ToString();
					model.USER_PWD=dr["USER_PWD"].ToString();
					model.USER_EMAIL=dr["USER_EMAIL"].ToString();
					// DateTime.Parse reads the column's string form with the current culture, so
					// that string must be in a format the thread's culture accepts.
					if(dr["USER_BIRTHDAY"].ToString()!="")
					{
						model.USER_BIRTHDAY=DateTime.Parse(dr["USER_BIRTHDAY"].ToString());
					}
					model.USER_PHOTO=dr["USER_PHOTO"].ToString();
					// The photo bytes are checked against DBNull directly rather than through
					// ToString, since a binary cell has no useful text form; a non-null cell must
					// hold a byte array or the cast throws.
					if (dr["USER_PHOTOS2"] != DBNull.Value)
					{
						model.USER_PHOTOS2 = (byte[])dr["USER_PHOTOS2"];
					}

					// Nation, country and province are kept as bare integer IDs.
					if(dr["USER_NATION"].ToString()!="")
					{
						model.USER_NATION=int.Parse(dr["USER_NATION"].ToString());
					}
					if(dr["USER_COUNTRY"].ToString()!="")
					{
						model.USER_COUNTRY=int.Parse(dr["USER_COUNTRY"].ToString());
					}
					if(dr["USER_PROVINCE"].ToString()!="")
					{
						model.USER_PROVINCE=int.Parse(dr["USER_PROVINCE"].ToString());
					}

					modelList.Add(model);
				}
			}
			return modelList;
		}
		
		#endregion  BasicMethod
	}
}
