/*
 * Declares a query type that adds nothing to what OqlMeta provides.
 */
namespace Galdezo.NObject
{
	public class OqlQuery: OqlMeta
	{
	}
}
