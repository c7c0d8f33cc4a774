/*
 * Typed query over Article records, inheriting all behavior from Query<Article>.
 */
using Nolics.ORMapper.Base;

namespace Telerik.News.Data
{
	public class Articles : Query<Article>
	{
	}
}
