/*
 * Declares two plain records of a name and a value; the second adds the boolean fFuzzyQuery.
 */
namespace AccessHelper
{
    public class AccessItem
    {
        public string name;
        public string val;
    }

    public class AccessMultItems
    {
        public string name;
        public string val;
        public bool fFuzzyQuery;
    }
}
