/// <summary>
/// Contract for objects that respond to a player interaction request.
/// </summary>
public interface IInteractible
{
    bool Interact();
}
