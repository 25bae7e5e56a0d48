/// <summary>
/// What a dialog is shown with; each dialog that needs data derives its own context from this.
/// </summary>
public class DialogContext
{
}
