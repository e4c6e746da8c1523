/*
 * The ascension config the client runs with: Active starts as the defaults and is replaced by the
 * one the server sends (S.AscensionConfig). A talent's cap is its own max rank, or the default max
 * rank where its own is 0.
 */
namespace Client
{
    public static class AscensionConfigRuntime
    {
        public static AscensionConfigData Active = AscensionConfigData.CreateDefaults();

        public static uint GetTalentCap(this AscensionConfigData config, int talent)
        {
            return config.TalentMaxRank[talent] != 0 ? config.TalentMaxRank[talent] : config.DefaultTalentMaxRank;
        }
    }
}
