// Stand-in for two small plug-ins: the native dialog (a field's type only) and the PopUp namespace (a using only).
public class MobileNativeDialog { }

namespace PopUp
{
	internal static class PopUps { }
}
