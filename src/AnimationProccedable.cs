/// <summary>
/// An interface that declares no members.
/// </summary>
public interface AnimationProccedable {
}
