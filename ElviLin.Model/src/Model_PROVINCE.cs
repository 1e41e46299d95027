/*
 * Holds one province record: its own id, a country id and two name strings. Each is a nullable
 * field behind an unchecked get/set property.
 */
namespace ElviLin.Model
{
    public class Model_PROVINCE
    {
        #region Model
        private int? _PROVINCE_ID;
        /// <summary>
        /// Same int? type as Model_COUNTRY.COUNTRY_ID; nothing here checks that the value matches
        /// an existing country.
        /// </summary>
        private int? _COUNTRY_ID;
        private string _PROVINCE_CN;
        private string _PROVINCE_EN;
        public Model_PROVINCE()
        { }
        #region Model
        public int? PROVINCE_ID
        {
            set { _PROVINCE_ID = value; }
            get { return _PROVINCE_ID; }
        }
        public int? COUNTRY_ID
        {
            set { _COUNTRY_ID = value; }
            get { return _COUNTRY_ID; }
        }
        public string PROVINCE_CN
        {
            set { _PROVINCE_CN = value; }
            get { return _PROVINCE_CN; }
        }
        public string PROVINCE_EN
        {
            set { _PROVINCE_EN = value; }
            get { return _PROVINCE_EN; }
        }
        #endregion Model
        #endregion
    }
}
