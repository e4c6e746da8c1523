/*
 * Replaces player placeholders in quest text with values from a variables object, and accepts both
 * the <$NAME> and <%NAME%> forms. Expand runs the dollar pattern over the whole string first, then
 * runs the percent pattern over that result. ExpandAll applies Expand line by line, and both
 * passes hand each matched name to Resolve.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public static class QuestTextHelper
{
    private static readonly Regex DollarVariableRegex = new Regex(@"<\$([^>]+)>", RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static readonly Regex PercentVariableRegex = new Regex(@"<%([^>]+)%>", RegexOptions.Compiled | RegexOptions.IgnoreCase);

    public static string Expand(string text, QuestTextVariables variables)
    {
        if (string.IsNullOrEmpty(text))
            return text;

        text = DollarVariableRegex.Replace(text, match => Resolve(match.Groups[1].Value, variables, match.Value));
        // Because this pass runs second, a value substituted in the first pass that itself
        // contains a <%...%> token is expanded as well.
        text = PercentVariableRegex.Replace(text, match => Resolve(match.Groups[1].Value, variables, match.Value));

        return text;
    }

    public static List<string> ExpandAll(IList<string> lines, QuestTextVariables variables)
    {
        if (lines == null || lines.Count == 0)
            return new List<string>();

        // Null entries pass through as null, because Expand returns null or empty text unchanged.
        List<string> result = new List<string>(lines.Count);
        for (int i = 0; i < lines.Count; i++)
            result.Add(Expand(lines[i], variables));

        return result;
    }

    /// <summary>
    /// Names are trimmed and upper-cased, so "&lt;$ level &gt;" resolves to variables.Level. An
    /// unknown name returns the matched token unchanged, and variables is read only for known
    /// names.
    /// </summary>
    private static string Resolve(string key, QuestTextVariables variables, string originalToken)
    {
        if (string.IsNullOrEmpty(key))
            return originalToken;

        switch (key.Trim().ToUpperInvariant())
        {
            case "USERNAME":
                return variables.UserName ?? string.Empty;
            case "ACCOUNTNAME":
                return variables.AccountName ?? string.Empty;
            case "LEVEL":
                return variables.Level.ToString();
            case "CLASS":
                return variables.Class ?? string.Empty;
            case "MAP":
                return variables.MapFileName ?? string.Empty;
            case "X_COORD":
                return variables.X.ToString();
            case "Y_COORD":
                return variables.Y.ToString();
            case "HP":
                return variables.HP.ToString();
            case "MAXHP":
                return variables.MaxHP.ToString();
            case "MP":
                return variables.MP.ToString();
            case "MAXMP":
                return variables.MaxMP.ToString();
            default:
                return originalToken;
        }
    }
}
