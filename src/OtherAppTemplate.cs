/// <summary>
/// One app shown in the other-apps panel (PanelOtherAppsSlotTemplate.Init).
/// </summary>
public class OtherAppTemplate
{
	public string appName;
	public string appDescription;
	public string appCost;
	public string appIcon;
	public string appURl;
}
