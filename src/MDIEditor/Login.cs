/*
 * Shape of the licence service's JSON reply, filled by JsonConvert in the login form; property
 * names match the reply's keys.
 */
namespace MDIEditor
{
    public class Login
    {
        public int user_id { get; set; }
        public string user_name { get; set; }
        public string password { get; set; }
        public string expiration_date { get; set; }
        public string status { get; set; }

        public string new_versao { get; set; }

        public Login()
        { }
    }


}
