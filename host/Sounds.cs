// The game's sound files as silent named clips: the voice lines in one folder per language
// (Sounds/English, Sounds/Russian, ...), the sounds every language shares (Sounds/CommonSounds) and the
// background music (Sounds/music), as SoundEffectsController, SoundMusicController and
// C_MelodyController load them.
using System.Collections.Generic;

public static class Sounds
{
    public static readonly string[] Languages = { "English", "Russian", "Spanish", "German", "Portuguese", "French" };

    /// <summary>The voice lines, named as the scripts ask for them: hp-1..hp-120, m-1..m-30, mh-, mk-, f-.</summary>
    public static IEnumerable<string> Voice()
    {
        for (int i = 1; i <= 120; i++) yield return "hp-" + i;
        for (int i = 1; i <= 30; i++) yield return "m-" + i;
        for (int i = 1; i <= 5; i++) { yield return "mh-" + i; yield return "mk-" + i; yield return "f-" + i; }
    }

    /// <summary>The shared sounds no scene registers itself (the volleyball's are in Scene11ValleyBall).</summary>
    public static readonly string[] Common = { "lift_open", "lift_Close", "lift_move", "richanie", "zevanie" };

    [Assets]
    public static void Register()
    {
        foreach (var language in Languages)
            foreach (var name in Voice()) Kit.Clips("Sounds/" + language, 1.5f, name);
        Kit.Clips("Sounds/CommonSounds", 1f, Common);
        Kit.Clips("Sounds/music", 30f, "music1", "music2");
    }
}
