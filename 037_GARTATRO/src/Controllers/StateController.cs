using GARTATRO.Enums;
using GARTATRO.Models;
using System.Collections.Generic;
using System.Data;

namespace GARTATRO.Controllers
{
    public static class StateController
    {
        /// <summary>
        /// Retreives ticket states from database: all, or the one with the given id
        /// </summary>
        internal static Dictionary<int, State> Load(int? id = null)
        {
            DataTable rows = Database.ExecuteDataset("SELECT * FROM htblticketstates" + (id == null ? "" : " WHERE ticketstateid = @id") + " ORDER BY sortorder, statename", true, Database.NewDBParameter("@id", id ?? 0));
            var translations = TranslationController.LoadTranslations("htblticketstatesLang", "ticketstateid", "statename", id);
            Dictionary<int, State> states = new Dictionary<int, State>();
            foreach (DataRow row in rows.Rows)
            {
                State state = new State
                {
                    StateID = Utils.FixDbNull<int>(row["ticketstateid"]),
                    Name = Utils.FixDbNull<string>(row["statename"]),
                    Color = Utils.FixDbNull<string>(row["color"]),
                    ReplacementID = Utils.FixDbNull<int>(row["replacementid"]),
                    IsDefault = Utils.FixDbNull<bool>(row["isdefault"]),
                    AgentView = Utils.FixDbNull<bool>(row["agentview"]),
                    ClientView = Utils.FixDbNull<bool>(row["clientview"]),
                    ShowToClient = Utils.FixDbNull<bool>(row["showtoclient"])
                };
                state.NameTranslations = TranslationController.Of(translations, state.StateID);
                states[state.StateID] = state;
            }
            return states;
        }

        /// <summary>
        /// Gets all cached states - the shared objects, do not change them
        /// </summary>
        public static Dictionary<int, State> GetCachedStates()
        {
            return CacheController.GetCached<State>(CacheItem.TicketState);
        }

        /// <summary>
        /// Gets copies of all cached states - Call this if you want to read the values
        /// </summary>
        public static Dictionary<int, State> GetClonedCachedStates()
        {
            return CacheController.GetCloned<State>(CacheItem.TicketState, s => s.Clone());
        }
    }
}
