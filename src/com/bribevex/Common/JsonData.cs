/*
 * Base for stored records, with an empty overridable PostImportData hook.
 */
namespace com.bribevex.Common
{
    public class JsonData : IJsonData, IData
    {
	    protected JsonData(){}
	    public virtual void PostImportData()
	    {
		}
    }
}
