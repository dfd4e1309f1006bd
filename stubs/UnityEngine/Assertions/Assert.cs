// Stand-in for the engine's UnityEngine.Assertions namespace: the game imports it but calls none of its checks.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}
