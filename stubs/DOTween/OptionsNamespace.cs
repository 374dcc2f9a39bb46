// Stand-in for DOTween's DG.Tweening.Plugins.Options namespace, which src/PausePanel.cs imports but uses nothing of.
namespace DG.Tweening.Plugins.Options
{
    internal class OptionsNamespace
    {
    }
}
