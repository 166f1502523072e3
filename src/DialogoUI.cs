/// <summary>
/// The same dialogue box as DialogoUIFantasmas, for the dialogues that are not a ghost's.
/// </summary>
public class DialogoUI : DialogoUIFantasmas
{
}
