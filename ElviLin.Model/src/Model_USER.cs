/*
 * Holds one user record as ten nullable fields behind plain get/set properties. No setter
 * validates, trims or converts, so each property returns exactly what was last assigned, or null.
 */
using System;

namespace ElviLin.Model
{
    public class Model_USER
    {
        #region Model
        private int? _USER_ID;
        private string _USER_NAME;
        private string _USER_PWD;
        private string _USER_EMAIL;
        /// <summary>
        /// Nullable, so a missing birthday reads as null instead of DateTime.MinValue.
        /// </summary>
        private DateTime? _USER_BIRTHDAY;
        private string _USER_PHOTO;
        /// <summary>
        /// Arrays are reference types and the property copies on neither set nor get, so the caller
        /// and this object share one byte array.
        /// </summary>
        private byte[] _USER_PHOTOS2;
        /// <summary>
        /// These three int? fields share the type of the id properties in the other models; nothing
        /// here ties their values together.
        /// </summary>
        private int? _USER_NATION;
        private int? _USER_COUNTRY;
        private int? _USER_PROVINCE;
        public Model_USER()
        { }
        #region Model
        public int? USER_ID
        {
            set { _USER_ID = value; }
            get { return _USER_ID; }
        }
        public string USER_NAME
        {
            set { _USER_NAME = value; }
            get { return _USER_NAME; }
        }
        public string USER_PWD
        {
            set { _USER_PWD = value; }
            get { return _USER_PWD; }
        }
        public string USER_EMAIL
        {
            set { _USER_EMAIL = value; }
            get { return _USER_EMAIL; }
        }
        public DateTime? USER_BIRTHDAY
        {
            set { _USER_BIRTHDAY = value; }
            get { return _USER_BIRTHDAY; }
        }
        public string USER_PHOTO
        {
            set { _USER_PHOTO = value; }
            get { return _USER_PHOTO; }
        }
        public byte[] USER_PHOTOS2
        {
            set { _USER_PHOTOS2 = value; }
            get { return _USER_PHOTOS2; }
        }
        public int? USER_NATION
        {
            set { _USER_NATION = value; }
            get { return _USER_NATION; }
        }
        public int? USER_COUNTRY
        {
            set { _USER_COUNTRY = value; }
            get { return _USER_COUNTRY; }
        }
        public int? USER_PROVINCE
        {
            set { _USER_PROVINCE = value; }
            get { return _USER_PROVINCE; }
        }
        #endregion Model
        #endregion
    }
}
