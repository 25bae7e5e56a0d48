// Stand-in for the Spine runtime's Unity namespace (Spine.Unity): src/ names it (Guide, GuideLogic,
// HintEffect) but calls nothing in it. This placeholder only lets `using Spine.Unity;` compile.
namespace Spine.Unity
{
    internal static class SpinePlaceholder
    {
    }
}
