/*
 * Keeps one DaliCytezaHelper per gateway address, created lazily under a lock, so all callers for an
 * address share its single-operation lock and connection. DisposeAll disposes and forgets every
 * helper.
 */
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.UI.Dali.Cyteza;

public class DaliCytezaHelperManager : IDaliCytezaHelperManager
{
    private Dictionary<string, DaliCytezaHelper> helpers = new Dictionary<string, DaliCytezaHelper>();

    public DaliCytezaHelper GetOrCreateHelper(string address)
    {
        lock (helpers)
        {
            if (!helpers.ContainsKey(address))
            {
                helpers[address] = new DaliCytezaHelper(address);
            }
            return helpers[address];
        }
    }

    public void DisposeAll()
    {
        lock (helpers)
        {
            helpers.Values.ToList().ForEach(h => h.Dispose());
            helpers.Clear();
        }
    }
}
