/*
 * Passes country reads and writes to one DAL_COUNTRY object, and in GetModelList turns the
 * returned rows into Model_COUNTRY objects. Every other method returns the DAL result unchanged.
 * The parameterless overloads call their filtered versions with an empty string. GetModelList
 * reads only the first table of the DataSet, so the column names it uses must match that query.
 */
namespace ElviLin.BLL
{
	using System.Data;
	using System.Collections.Generic;
	using ElviLin.Model;
	public class BLL_COUNTRY
	{

		/// <summary>
		/// Created with the BLL and kept for its lifetime, so every call on one instance uses this
		/// same DAL object.
		/// </summary>
		private readonly ElviLin.DAL.DAL_COUNTRY dal_COUNTRY=new ElviLin.DAL.DAL_COUNTRY();
		public BLL_COUNTRY()
		{}

		#region  BasicMethod

		public bool Exists(int? COUNTRY_ID)
		{
			return dal_COUNTRY.Exists(COUNTRY_ID);
		}

		public void Add(ElviLin.Model.Model_COUNTRY model)
		{
			dal_COUNTRY.Add(model);
		}

		public void Update(ElviLin.Model.Model_COUNTRY model)
		{
			dal_COUNTRY.Update(model);
		}

		public void Delete(int? COUNTRY_ID)
		{
			
			dal_COUNTRY.Delete(COUNTRY_ID);
		}
		public ElviLin.Model.Model_COUNTRY GetModel(int? COUNTRY_ID)
		{
			
			return dal_COUNTRY.GetModel(COUNTRY_ID);
		}

		public DataSet GetDataSet(string strWhere)
		{
			return dal_COUNTRY.GetDataSet(strWhere);
		}
		public DataSet GetDataSet()
		{
			return GetDataSet("");
		}
		public DataTable GetDataTable(string strWhere)
		{
			return dal_COUNTRY.GetDataTable(strWhere);
		}

		public DataTable GetDataTable(string strWhere, string strOrder)
		{
			return dal_COUNTRY.GetDataTable(strWhere, strOrder);
		}

		public DataTable GetDataTable()
		{
			return GetDataTable("");
		}
		public List<ElviLin.Model.Model_COUNTRY> GetModelList(string strWhere)
		{
			DataSet ds = dal_COUNTRY.GetDataSet(strWhere);
			List<ElviLin.Model.Model_COUNTRY> modelList = new List<ElviLin.Model.Model_COUNTRY>();
			int rowsCount = ds.Tables[0].Rows.Count;
			if (rowsCount > 0)
			{
				ElviLin.Model.Model_COUNTRY model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new ElviLin.Model.Model_COUNTRY();
                    DataRow dr = ds.Tables[0].Rows[n];
					// A DBNull cell becomes an empty string, so a null ID or area code keeps the
					// property's default; any other non-numeric text makes int.Parse throw and
					// stops the whole list.
					if(dr["COUNTRY_ID"].ToString()!="")
					{
						model.COUNTRY_ID=int.Parse(dr["COUNTRY_ID"].ToString());
					}
					model.COUNTRY_CN=dr["COUNTRY_CN"].ToString();
					model.COUNTRY_EN=dr["COUNTRY_EN"].ToString();
					if(dr["COUNTRY_AREA_CODE"].ToString()!="")
					{
						model.COUNTRY_AREA_CODE=int.Parse(dr["COUNTRY_AREA_CODE"].ToString());
					}

					modelList.Add(model);
				}
			}
			return modelList;
		}
		
		#endregion  BasicMethod
	}
}
