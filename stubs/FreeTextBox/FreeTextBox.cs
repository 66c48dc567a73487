// Stand-in for the third-party FreeTextBox rich-text control, which no package registry serves.
// It keeps the one member the pages use, Text, and posts back like a multi-line text area.
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
	public class FreeTextBox : TextBox
	{
		public FreeTextBox()
		{
			TextMode=TextBoxMode.MultiLine;
		}
	}
}
