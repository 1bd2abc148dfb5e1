/*
 * Lists the two modes of a form: adding or editing.
 */
namespace DigitalDBA.GUI
{
	public enum FormMode
	{
		Add,
		Edit
	}
}
