/*
 * Names four key input states for actor components.
 */
namespace Framework.ActorComponents
{
    public enum KeyState { Pressed, Released, Up, Down }
}
