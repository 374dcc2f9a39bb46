/// <summary>
/// A view or panel that the back key can close; it registers with LayerOderManager while open.
/// </summary>
public interface LayerOderInterface
{
    void OnBack();
}
