/*
 * Sets a UI Text at Awake to a greeting in the device's system language. The table is keyed by the
 * integer value of SystemLanguage. A language missing from the table gets a generic English
 * fallback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class NativeHelloText : MonoBehaviour {
    [SerializeField]
    private Text text;

    /// <summary>
    /// Keys are int casts of SystemLanguage, so GetHello can look them up with the cast value of
    /// Application.systemLanguage.
    /// </summary>
    private Dictionary<int, string> hellos = new Dictionary<int, string>()
        {
            {(int)SystemLanguage.Chinese, "你好"}, // 중국
            {(int)SystemLanguage.Spanish,"Hola" },// 스페인
            {(int)SystemLanguage.English,"Hello" }, // 영어
            {-1, ""},
            {(int)SystemLanguage.Arabic,"مرحبا" }, // 아랍어
            {(int)SystemLanguage.Portuguese, "Olá"}, // 포주갈
            {-2, ""},
            {(int)SystemLanguage.Russian, "Здравствуйте"}, // 리시아
            {(int)SystemLanguage.Japanese, "こんにちは"}, // 일본
            {(int)SystemLanguage.German, "Hallo"}, //독일
            {(int)SystemLanguage.Vietnamese, "xin chào"}, // 베트남
            {(int)SystemLanguage.French, "Bonjour"}, // 프랑스
            {(int)SystemLanguage.Italian, "Ciao"}, // 이탈라이어

        };
    public void Awake() {
        text.text = GetHello();
    }

    private string GetHello() {
        int systemLanguage = (int)Application.systemLanguage;
        string hello;
        // TryGetValue avoids an exception for languages not listed; Korean, for example, falls
        // back to the default.
        if (!hellos.TryGetValue(systemLanguage, out hello)) {
            hello = "Hello!";
        }
        return hello;
    }
}
