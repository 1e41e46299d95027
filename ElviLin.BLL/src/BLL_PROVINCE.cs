/*
 * Passes province reads and writes to one DAL_PROVINCE object, and in GetModelList builds
 * Model_PROVINCE lists from query rows. Every other method returns the DAL result unchanged, and
 * the parameterless overloads forward an empty filter string. Each province row carries a
 * COUNTRY_ID, which GetModelList copies as a plain integer without looking up the country.
 */
namespace ElviLin.BLL
{
	using System.Data;
	using System.Collections.Generic;
	using ElviLin.Model;
	public class BLL_PROVINCE
	{

		private readonly ElviLin.DAL.DAL_PROVINCE dal_PROVINCE=new ElviLin.DAL.DAL_PROVINCE();
		public BLL_PROVINCE()
		{}

		#region  BasicMethod

		public bool Exists(int? PROVINCE_ID)
		{
			return dal_PROVINCE.Exists(PROVINCE_ID);
		}

		public void Add(ElviLin.Model.Model_PROVINCE model)
		{
			dal_PROVINCE.Add(model);
		}

		public void Update(ElviLin.Model.Model_PROVINCE model)
		{
			dal_PROVINCE.Update(model);
		}

		public void Delete(int? PROVINCE_ID)
		{
			
			dal_PROVINCE.Delete(PROVINCE_ID);
		}
		public ElviLin.Model.Model_PROVINCE GetModel(int? PROVINCE_ID)
		{
			
			return dal_PROVINCE.GetModel(PROVINCE_ID);
		}

		public DataSet GetDataSet(string strWhere)
		{
			return dal_PROVINCE.GetDataSet(strWhere);
		}
		public DataSet GetDataSet()
		{
			return GetDataSet("");
		}
		public DataTable GetDataTable(string strWhere)
		{
			return dal_PROVINCE.GetDataTable(strWhere);
		}

		public DataTable GetDataTable(string strWhere, string strOrder)
		{
			return dal_PROVINCE.GetDataTable(strWhere, strOrder);
		}

		public DataTable GetDataTable()
		{
			return GetDataTable("");
		}
		public List<ElviLin.Model.Model_PROVINCE> GetModelList(string strWhere)
		{
			DataSet ds = dal_PROVINCE.GetDataSet(strWhere);
			List<ElviLin.Model.Model_PROVINCE> modelList = new List<ElviLin.Model.Model_PROVINCE>();
			// Expects the DAL to return at least one table; with zero rows the loop is skipped and
			// an empty list comes back.
			int rowsCount = ds.Tables[0].Rows.Count;
			if (rowsCount > 0)
			{
				ElviLin.Model.Model_PROVINCE model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new ElviLin.Model.Model_PROVINCE();
                    DataRow dr = ds.Tables[0].Rows[n];
					if(dr["PROVINCE_ID"].ToString()!="")
					{
						model.PROVINCE_ID=int.Parse(dr["PROVINCE_ID"].ToString());
					}
					// Empty text from a DBNull cell skips the parse and leaves COUNTRY_ID at its
					// default; text such as "12a" would make int.Parse throw and stop the whole
					// list.
					if(dr["COUNTRY_ID"].ToString()!="")
					{
						model.COUNTRY_ID=int.Parse(dr["COUNTRY_ID"].ToString());
					}
					model.PROVINCE_CN=dr["PROVINCE_CN"].ToString();
					model.PROVINCE_EN=dr["PROVINCE_EN"].ToString();

					modelList.Add(model);
				}
			}
			return modelList;
		}
		
		#endregion  BasicMethod
	}
}
