/*
 * Creates instances of the seven stylesheet page classes, one static method per class, each
 * returning a new object typed only as Object. The private constructor means the class is never
 * instantiated, so only its static methods are used.
 */
namespace __ASP {
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    
    
    internal class FastObjectFactory_app_web_fudftgu2 {
        
        /// <summary>
        /// Private and empty, so no instance of this holder can be made.
        /// </summary>
        private FastObjectFactory_app_web_fudftgu2() {
        }

        /// <summary>
        /// Each call returns a fresh page object; nothing is cached or shared between calls.
        /// </summary>
        private static Object Create_ASP_css_newticket_css_aspx() {
            return new ASP.css_newticket_css_aspx();
        }
        
        private static Object Create_ASP_css_ticket_css_aspx() {
            return new ASP.css_ticket_css_aspx();
        }
        
        private static Object Create_ASP_css_style_aspx() {
            return new ASP.css_style_aspx();
        }
        
        private static Object Create_ASP_css_client_master_css_aspx() {
            return new ASP.css_client_master_css_aspx();
        }
        
        private static Object Create_ASP_css_main_master_css_aspx() {
            return new ASP.css_main_master_css_aspx();
        }
        
        private static Object Create_ASP_css_helpdesk_master_css_aspx() {
            return new ASP.css_helpdesk_master_css_aspx();
        }
        
        private static Object Create_ASP_css_knowledgebase_css_aspx() {
            return new ASP.css_knowledgebase_css_aspx();
        }
    }
}
