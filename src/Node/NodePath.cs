/*
 * Holds one node's position in a tree path: its ID, its depth, the IDs and names of the nodes
 * along the path, an order string and the root node ID. The reader constructor fills every field
 * only when the row has a path_level column. Otherwise all values stay null and both lists stay
 * empty, as with the parameterless constructor.
 */
using System;
using System.Data;
using System.Collections.Generic;
using UltraWave_Suite.Persistency.BindingHelpers;
using UltraWave_Suite.DataReaderExtensions;

namespace UltraWave_Suite.Node
{
  public class NodePath
  {
    private Nullable<Int32> _ID;
    private Nullable<Int32> _Level;
    private string _Name;
    private string _Order;
    private Nullable<Int32> _RootNodeID;
    private List<Int32> _IDs = new List<Int32>();
    private List<string> _Names = new List<string>();

    public NodePath()
    {
    }

    public NodePath(IDataReader _Reader)
    {
      // Rows without path_level leave the object in its default state, so the constructor can be
      // given readers whose rows carry no path data.
      if (_Reader.HasColumn("path_level"))
      {
        _ID = Convert.ToInt32(_Reader["node_id"].ToString());
        _Level = Convert.ToInt32(_Reader["path_level"].ToString());
        // The path columns are cast straight to arrays, so the data provider must return them as
        // Int32[] and String[]. Each array is then copied into a new list.
        _IDs = new List<int>((Int32[])_Reader["path_nodeids"]);
        _Names = new List<String>((String[])_Reader["path_nodenames"]);
        _Name = _Reader["path_nodename"].ToString();
        _Order = _Reader["path_order"].ToString();
        _RootNodeID = Convert.ToInt32(_Reader["root_nodeid"].ToString());
      }
    }

    public Nullable<Int32> ID
    {
      get { return _ID; }
      set { _ID = value; }
    }

    public Nullable<Int32> Level
    {
      get { return _Level; }
      set { _Level = value; }
    }

    public List<Int32> IDs
    {
      get { return _IDs; }
      set { _IDs = value; }
    }

    public List<string> Names
    {
      get { return _Names; }
      set { _Names = value; }
    }

    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    public string Order
    {
      get { return _Order; }
      set { _Order = value; }
    }

    public Nullable<Int32> RootNodeID
    {
      get { return _RootNodeID; }
      set { _RootNodeID = value; }
    }
  }
}
