/*
 * Holds one country record as four nullable fields behind plain get/set properties. There are no
 * checks, so every value starts null and any value, including null, is stored as given.
 */
namespace ElviLin.Model
{
    public class Model_COUNTRY
    {
        #region Model
        private int? _COUNTRY_ID;
        private string _COUNTRY_CN;
        private string _COUNTRY_EN;
        /// <summary>
        /// Nullable int, so an unset area code reads as null rather than zero.
        /// </summary>
        private int? _COUNTRY_AREA_CODE;
        public Model_COUNTRY()
        { }
        #region Model
        public int? COUNTRY_ID
        {
            set { _COUNTRY_ID = value; }
            get { return _COUNTRY_ID; }
        }
        public string COUNTRY_CN
        {
            set { _COUNTRY_CN = value; }
            get { return _COUNTRY_CN; }
        }
        public string COUNTRY_EN
        {
            set { _COUNTRY_EN = value; }
            get { return _COUNTRY_EN; }
        }
        public int? COUNTRY_AREA_CODE
        {
            set { _COUNTRY_AREA_CODE = value; }
            get { return _COUNTRY_AREA_CODE; }
        }
        #endregion Model
        #endregion
    }
}
