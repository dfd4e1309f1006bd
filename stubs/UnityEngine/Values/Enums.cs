// Stand-in for plain engine enums the game names: platforms, languages, cursor modes.
namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage
    {
        Arabic = 1, Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22,
        Portuguese = 28, Russian = 30, Spanish = 34, Vietnamese = 39
    }

    public enum CursorMode { Auto = 0 }
}
