/*
 * Holds one nation record as an id and a name; both start null, and the setters store whatever
 * they are given without checks.
 */
namespace ElviLin.Model
{
    public class Model_NATION
    {
        #region Model
        private int? _NATION_ID;
        private string _NATION_NAME;
        public Model_NATION()
        { }
        #region Model
        public int? NATION_ID
        {
            set { _NATION_ID = value; }
            get { return _NATION_ID; }
        }
        public string NATION_NAME
        {
            set { _NATION_NAME = value; }
            get { return _NATION_NAME; }
        }
        #endregion Model
        #endregion
    }
}
