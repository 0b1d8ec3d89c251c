/// <summary>
/// The application object, there from the first use: the profiles and the level being played.
/// </summary>
public class MApplication {

	public static readonly MApplication instance = new MApplication ();

	public BaseProfile profile = new BaseProfile ();
	public ModelProfile ModelProfile = new ModelProfile ();
	public int currentLevel;
	public bool pause;
}
