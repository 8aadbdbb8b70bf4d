namespace MDIEditor.models
{
    /// <summary>
    /// One saved connection, as DataSQL reads it from XX_TAB_CONNS.
    /// </summary>
    public class Conexao
    {
        public string ConnName { get; }
        public string ConnUser { get; }
        public string ConnUrl { get; }
        public string ConnPass { get; }

        public Conexao(int id, string name, string type, string user, string url, string pass, string configured)
        {
            ConnName = name;
            ConnUser = user;
            ConnUrl = url;
            ConnPass = pass;
        }
    }
}
