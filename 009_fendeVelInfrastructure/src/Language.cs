/*
 * Maps a text id to a display string. Ids "#00000" and "#00001" have fixed texts, the second being
 * a format with two placeholders. Any other id is returned unchanged.
 */
namespace fendeVel.Infrastructure
{
    public static class Language
    {
        public static string GetString(string txtId)
        {
            string txtMsg_0002 = txtId;
            switch (txtId)
            {
                case "#00000":
                    txtMsg_0002 = "示远eShop辅助工具";
                    break;
                case "#00001":
                    txtMsg_0002 = "有新版本{0},当前版本{1},是否进行升级?";
                    break;
                default:
                    break;
            }
            return txtMsg_0002;
        }
    }
}
