/*
 * Lists the interface languages; English is the only one.
 */
using Polenter.Serialization;
using Polenter.Serialization.Core;
using aqua;

using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public enum UILanguage
	{
		English,
	};
}
