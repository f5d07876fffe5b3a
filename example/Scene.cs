public static partial class Scene
{
	public static void Build() { }
}
