/*
 * Passes nation reads and writes to one DAL_NATION object, and in GetModelList maps query rows
 * into Model_NATION objects. Apart from that mapping, each method returns the DAL result as it is.
 * The parameterless overloads forward an empty string as the filter.
 */
namespace ElviLin.BLL
{
	using System.Data;
	using System.Collections.Generic;
	using ElviLin.Model;
	public class BLL_NATION
	{

		private readonly ElviLin.DAL.DAL_NATION dal_NATION=new ElviLin.DAL.DAL_NATION();
		public BLL_NATION()
		{}

		#region  BasicMethod

		public bool Exists(int? NATION_ID)
		{
			return dal_NATION.Exists(NATION_ID);
		}

		public void Add(ElviLin.Model.Model_NATION model)
		{
			dal_NATION.Add(model);
		}

		public void Update(ElviLin.Model.Model_NATION model)
		{
			dal_NATION.Update(model);
		}

		public void Delete(int? NATION_ID)
		{
			
			dal_NATION.Delete(NATION_ID);
		}
		public ElviLin.Model.Model_NATION GetModel(int? NATION_ID)
		{
			
			return dal_NATION.GetModel(NATION_ID);
		}

		public DataSet GetDataSet(string strWhere)
		{
			return dal_NATION.GetDataSet(strWhere);
		}
		public DataSet GetDataSet()
		{
			return GetDataSet("");
		}
		public DataTable GetDataTable(string strWhere)
		{
			return dal_NATION.GetDataTable(strWhere);
		}

		public DataTable GetDataTable(string strWhere, string strOrder)
		{
			return dal_NATION.GetDataTable(strWhere, strOrder);
		}

		public DataTable GetDataTable()
		{
			return GetDataTable("");
		}
		public List<ElviLin.Model.Model_NATION> GetModelList(string strWhere)
		{
			DataSet ds = dal_NATION.GetDataSet(strWhere);
			List<ElviLin.Model.Model_NATION> modelList = new List<ElviLin.Model.Model_NATION>();
			// Only the first table is read; an empty table gives an empty list, never null.
			int rowsCount = ds.Tables[0].Rows.Count;
			if (rowsCount > 0)
			{
				ElviLin.Model.Model_NATION model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new ElviLin.Model.Model_NATION();
                    DataRow dr = ds.Tables[0].Rows[n];
					// DBNull becomes an empty string here, so a null NATION_ID keeps the default
					// value; NATION_NAME is copied without a check, so a null name becomes an
					// empty string.
					if(dr["NATION_ID"].ToString()!="")
					{
						model.NATION_ID=int.Parse(dr["NATION_ID"].ToString());
					}
					model.NATION_NAME=dr["NATION_NAME"].ToString();

					modelList.Add(model);
				}
			}
			return modelList;
		}
		
		#endregion  BasicMethod
	}
}
