/// <summary>
/// The character's plain state, while no touch aims it.
/// </summary>
public class KasztanFlying : Prime31.StateKit.SKState<FlyLogic>
{
	public override void update(float deltaTime)
	{
	}
}
