/*
 * Calls shared by CustomGUI screens: showing, hiding and going back.
 */
namespace CustomGUI
{
	public interface IScene
	{
		void show();
		void hide();
		void back();
	}
}
