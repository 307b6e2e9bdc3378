/*
 * Collects NodePath objects and looks one up by node ID, returning the first match, or null when
 * nothing matches or the ID is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UltraWave_Suite.Node
{
  public class NodePathInfo : List<NodePath>
  {
    public NodePath GetByID(Nullable<int> _ID)
    {
      if (_ID != null)
      {
        return this.Where(n => n.ID == _ID)
          .FirstOrDefault();
      }
      else
        return null;
    }
  }
}
