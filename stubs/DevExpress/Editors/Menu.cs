// Stand-in for DevExpress Utils.Menu's IDXMenuManager: a component that can show a control's context menus.
namespace DevExpress.Utils.Menu
{
	public interface IDXMenuManager
	{
	}
}
