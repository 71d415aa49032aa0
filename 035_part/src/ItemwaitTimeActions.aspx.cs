using System;
using GARTATRO;
using GARTATRO.Enums;

/// <summary>
/// configuration/ItemwaitTime/ItemwaitTimeActions.aspx: the scanned items' intervals
/// (CF.ItemwaitTimeActions.Load: itemwaittime saves one, CHKitemwaittime toggles one).
/// </summary>
public class Configuration_ItemwaitTime_ItemwaitTimeActions : NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        GARTATRO.CF.ItemwaitTimeActions.Load(sender, e);
    }
}
