/*
 * Plain data record: a name, meta and type string plus an integer index.
 */
namespace Framework
{
    public class HeadInfo
    {
        public string name;
        public string meta;
        public string type;
        public int index;
    }
}
