/*
 * A level piece that can be switched on and off, such as a homing missile or a side-to-side mover.
 */
public interface IActivable
{
    void Activate();
    void Desactivate();
}
