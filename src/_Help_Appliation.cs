using System;
using System.Collections;

namespace SeltaTo
{
	/// <summary>
	/// 帮助页的键名与序号对照表(Help.aspx首次访问时填入)
	/// </summary>
	public class _Help_Appliation
	{
		public static Hashtable m_StrIndex;
	}
}
