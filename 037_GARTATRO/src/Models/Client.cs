namespace GARTATRO.Models
{
    /// <summary>
    /// A model for helpdesk users (htblusers)
    /// </summary>
    public class Client
    {
        // user id
        public int ClientID { get; set; }

        // display name
        public string Name { get; set; }

        public string Username { get; set; }

        public string Userdomain { get; set; }

        public string Email { get; set; }

        // picture file name
        public string Image { get; set; }

        public Client Clone()
        {
            return (Client)MemberwiseClone();
        }
    }
}
