/// <summary>
/// Help page numbers for HelpPopup.NavigateTo(int).
/// </summary>
public static class HelpID
{
    public const int Gatcha = 0;
}
