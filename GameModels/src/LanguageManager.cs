/*
 * Chooses the UI language, loads its translation XML into TextValues and refreshes registered
 * labels. Init restores the choice saved in PlayerPrefs or maps the system language, then loads
 * fonts and calls SetLanguage. ReSetLanguage switches language at runtime and refreshes labels.
 * LoadFromServer downloads a translation file through a BackEnd coroutine and merges it the same
 * way. GetValue reads the current table, and the quote helpers build random keys for lookups.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ArabicSupport;
using UnityEngine;
using System.IO;

public class LanguageManager : MonoSingleton<LanguageManager>
{
    /// <summary>
    /// The integer values are saved under the "Language" preference, and the names form resource
    /// folder paths, so renaming or renumbering changes what stored choices and paths mean.
    /// </summary>
    public enum Language
    {
        en = 0,
        ar = 1,
        fr = 2,
        it = 3,
        ja = 4,
        es = 5,
        tr = 6,
        ru = 7,
        zh = 8
    }

    public TextAsset english;
    public TextAsset arab;
    public TextAsset french;
    public TextAsset italian;
    public TextAsset japanese;
    public TextAsset spanish;
    public TextAsset turkish;
    public TextAsset russian;
    public TextAsset chinese;

    /// <summary>
    /// Init overwrites every font field, so fonts assigned in the Inspector are replaced at
    /// startup.
    /// </summary>
    public Font englishFont;
    public Font arabFont;
    public Font frenchFont;
    public Font italianFont;
    public Font japaneseFont;
    public Font spanishFont;
    public Font turkishFont;
    public Font russianFont;
    public Font chineseFont;

    // ReSharper disable once InconsistentNaming
    private const Language DefaultLanguage = Language.en;

    public Language currentLanguage;

    public Font currentFont;
    /// <summary>
    /// Entries can become null when their labels are destroyed, so every pass over the list checks
    /// for null.
    /// </summary>
    public List<LabelLanguage> labels;

    /// <summary>
    /// These are base keys only. GetRandomQouteKey appends "P" or "N" and a variant number to form
    /// the full key.
    /// </summary>
    private string[] _qouteKeys =
    {
        "mentorBig Pappy",
        "mentorTeddy Tuffet",
        "mentorFernando Cancoon",
        "mentorHaley Millis",
        "mentorTomas Doors",
        "mentorSilvia Stars",
        "mentorMaria Staint Paul",
        "mentorRonald Boss",
        "mentorSacha Petersberg",
        "mentorMelvin Ritter",
        "mentorJackie Fortune",
        "mentorTilly Beatroot",
        "mentorWendy Jernomo",
        "mentorPrince Litte",
        "mentorRaag Chipaty",
        "mentorJonny Belugard",
        "mentorJR Fruit",
        "mentorRich Engine",
        "mentorIgor Pink",
        "mentorSissy Cats"
    };

    private string[] _qouteKeysWelcomeScreen =
    {
        "pclbl1",
        "pclbl2",
        "pclbl3",
        "pclbl4",
        "pclbl5"
    };

    /// <summary>
    /// Loading a language only adds or overwrites entries. Keys missing from the new file keep the
    /// earlier language's text.
    /// </summary>
    public Dictionary<string, string> TextValues { get; private set; }

    public override void Init()
    {
        base.Init();
        TextValues = new Dictionary<string, string>();
        labels = new List<LabelLanguage>();
        // A saved choice wins over the system language, so detection runs only until a value has
        // been stored.
        if (PlayerPrefs.HasKey("Language"))
        {
            currentLanguage = (Language)PlayerPrefs.GetInt("Language", (int)currentLanguage);
        }
        else
        {
            // System languages without a case here, such as German, fall to the default branch and
            // use English.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Arabic:
                    currentLanguage = Language.ar;
                    break;
                case SystemLanguage.Chinese:
                    currentLanguage = Language.zh;
                    break;
                case SystemLanguage.ChineseSimplified:
                    currentLanguage = Language.zh;
                    break;
                case SystemLanguage.ChineseTraditional:
                    currentLanguage = Language.zh;
                    break;
                case SystemLanguage.French:
                    currentLanguage = Language.fr;
                    break;
                case SystemLanguage.Italian:
                    currentLanguage = Language.it;
                    break;
                case SystemLanguage.Japanese:
                    currentLanguage = Language.ja;
                    break;
                case SystemLanguage.Russian:
                    currentLanguage = Language.ru;
                    break;
                case SystemLanguage.Spanish:
                    currentLanguage = Language.es;
                    break;
                case SystemLanguage.Turkish:
                    currentLanguage = Language.tr;
                    break;
                default:
                case SystemLanguage.Unknown:
                    currentLanguage = DefaultLanguage;
                    break;
            }
            PlayerPrefs.SetInt("Language", (int)currentLanguage);
        }

        // The chained assignment gives seven languages the same font. Only Turkish and Arabic get
        // their own.
        russianFont = englishFont = frenchFont = italianFont = japaneseFont = spanishFont = chineseFont =
            Resources.Load<Font>("Fonts/Roboto-Medium");
        turkishFont = Resources.Load<Font>("Fonts/GROTESKIA");
        arabFont = Resources.Load<Font>("Fonts/12ae_almohanad");

        SetLanguage(currentLanguage);

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Saves the choice, then loads "international/&lt;name&gt;/translations" from Resources; for
    /// example, Language.fr gives "international/fr/translations". If no asset exists there,
    /// textAsset is null and reading its text throws.
    /// </summary>
    private void SetLanguage(Language language)
    {
        currentLanguage = language;
        PlayerPrefs.SetInt("Language", (int)currentLanguage);
        PlayerPrefs.Save();
        var textAsset = Resources.Load<TextAsset>("international/" + language + "/translations");
        switch (language)
        {
            case Language.en:
                currentFont = englishFont;
                break;
            case Language.ar:
                currentFont = arabFont;
                break;
            case Language.fr:
                currentFont = frenchFont;
                break;
            case Language.it:
                currentFont = italianFont;
                break;
            case Language.ja:
                currentFont = japaneseFont;
                break;
            case Language.es:
                currentFont = spanishFont;
                break;
            case Language.tr:
                currentFont = turkishFont;
                break;
            case Language.ru:
                currentFont = russianFont;
                break;
            case Language.zh:
                currentFont = chineseFont;
                break;
            default:
                // Reached only for values outside the enum, such as an unrecognised integer read
                // back from PlayerPrefs.
                throw new ArgumentOutOfRangeException("language");
        }

        var doc = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the XML are not fetched.
        doc.XmlResolver = null;
        doc.LoadXml(textAsset.text);
        // Only the direct children of the first <data> element are read.
        var data = doc.GetElementsByTagName("data")[0];


        foreach (XmlNode node in data)
        {
            // The name check is a substring match, so any child whose name contains "translation"
            // counts, and nodes such as comments are skipped.
            if (!node.Name.Contains("translation"))
                continue;

            // Each counted node must have both id and value attributes; a missing one makes this
            // line throw.
            var key = node.Attributes["id"].Value;
            var val = node.Attributes["value"].Value;
            // If a key appears twice, the later value wins.
            if (TextValues.ContainsKey(key))
            {
                TextValues[key] = val;
            }
            else
            {
                TextValues.Add(key, val);
            }
        }
    }

    public void ReSetLanguage(Language language)
    {
        SetLanguage(language);
        foreach (var labelLanguage in labels)
        {
            if (labelLanguage != null)
            {
                labelLanguage.SetLabelValue();
            }
        }
    }

    public void AddLabel(LabelLanguage labelLanguage)
    {
        // Destroyed labels are pruned on each add. Duplicates are not checked, so a label added
        // twice is refreshed twice.
        labels.RemoveAll(l => l == null);
        labels.Add(labelLanguage);
    }

    public string GetValue(string key)
    {
        // The key must exist, or the dictionary throws. Arabic text is reshaped by ArabicFixer on
        // every call.
        var text = (currentLanguage == Language.ar) ? ArabicFixer.Fix(TextValues[key]) : TextValues[key];
        // Turns each literal backslash-n pair stored in the XML into a real newline.
        return text.Replace(@"\n", "\n");
    }

    public string GetRandomQouteKey(bool won)
    {
        string key = null;
        // NGUITools.RandomRange includes its upper bound, so Length - 1 allows any of the 20 base
        // keys.
        var index = NGUITools.RandomRange(0, _qouteKeys.Length - 1);
        var variant = NGUITools.RandomRange(1, 3);

        // For example, index 0, won and variant 2 give "mentorBig PappyP2". The variant runs from
        // 1 to 3.
        key = _qouteKeys[index] + (won ? "P" : "N") + variant;

        return key;
    }

    public string GetRandomQouteKeyWelcomeScreen()
    {
        // Uses the same inclusive range, so any of the five welcome keys can be returned.
        var index = NGUITools.RandomRange(0, _qouteKeysWelcomeScreen.Length - 1);
        return _qouteKeysWelcomeScreen[index];
    }

    /// <summary>
    /// The font changes at once, but the text changes only when the download finishes.
    /// currentLanguage and the "Language" preference are not updated here, so GetValue still
    /// applies Arabic shaping based on the previous currentLanguage.
    /// </summary>
    public void LoadFromServer(Language language)
    {
        var backend = MonoSingleton<BackEnd>.instance;

        var url = string.Empty;
        switch (language)
        {
            case Language.en:
                url =
                    @"https://translations.example/test/facebook/client/translations/international/en/translations.xml";
                currentFont = englishFont;
                break;
            case Language.ar:
                url =
                    @"https://translations.example/test/facebook/client/translations/international/ar/translations.xml";
                currentFont = arabFont;
                break;
            case Language.fr:
                url =
                    @"https://translations.example/test/facebook/client/translations/international/fr/translations.xml";
                currentFont = frenchFont;
                break;
            case Language.it:
                url =
                    @"https://translations.example/test/facebook/client/translations/international/it/translations.xml";
                currentFont = italianFont;
                break;
            case Language.ja:
                url =
                    @"https://translations.example/test/facebook/client/translations/international/ja/translations.xml";
                currentFont = japaneseFont;
                break;
            case Language.es:
                url =
                    @"https://translations.example/test/facebook/client/translations/international/es/translations.xml";
                currentFont = spanishFont;
                break;
            case Language.tr:
                url =
                    @"https://translations.example/test/facebook/client/translations/international/tr/translations.xml";
                currentFont = turkishFont;
                break;
            case Language.ru:
                url =
                    @"https://translations.example/test/facebook/client/translations/international/ru/translations.xml";
                currentFont = russianFont;
                break;
            case Language.zh:
                url =
                    @"https://translations.example/test/facebook/client/translations/international/zh/translations.xml";
                currentFont = chineseFont;
                break;
            default:
                break;
        }
        // The coroutine runs on this component, not on BackEnd, so it stops if this object is
        // disabled or destroyed.
        StartCoroutine(backend.wwwHelp(url, null, returnText =>
        {
            // A single key holds the last downloaded text, whichever language it belongs to.
            PlayerPrefs.SetString("LanguageXML", returnText);
            PlayerPrefs.Save();

            var doc = new XmlDocument();
            doc.XmlResolver = null;
            // In this branch, one Read() skips the first character of the response before parsing.
            // The other branch parses the text whole.
            if (!language.MatchOne(Language.tr, Language.en))
            {
                var sr = new StringReader(returnText);
                sr.Read();
                doc.LoadXml(sr.ReadToEnd());
            }
            else
            {
                doc.LoadXml(returnText);
            }
            var data = doc.GetElementsByTagName("data")[0];

            // Merges with the same rules as SetLanguage: the name must contain "translation", and
            // later duplicates overwrite earlier ones.
            foreach (XmlNode node in data)
            {
                if (!node.Name.Contains("translation"))
                    continue;

                var key = node.Attributes["id"].Value;
                var val = node.Attributes["value"].Value;
                if (TextValues.ContainsKey(key))
                {
                    TextValues[key] = val;
                }
                else
                {
                    TextValues.Add(key, val);
                }
            }

            // Labels are refreshed only after the merge, so they never show a half-loaded table.
            foreach (var labelLanguage in labels)
            {
                if (labelLanguage != null)
                {
                    labelLanguage.SetLabelValue();
                }
            }
        }, 0));
    }
}
