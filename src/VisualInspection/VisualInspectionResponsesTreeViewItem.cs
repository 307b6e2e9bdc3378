/*
 * Represents one node in the responses tree. It holds that node's responses and takes its ID, node
 * path and name from the first response. It counts pending responses per attention level and
 * overdue responses, and reports the highest level among the pending ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using UltraWave_Suite.Persistency.BindingHelpers;
using UltraWave_Suite.Node;

namespace UltraWave_Suite.VisualInspection
{
  public class VisualInspectionResponsesTreeViewItem : BusinessEntityBase
  {
    private NodePath _NodePath = new NodePath();
    private VisualInspectionResponseBindingList _Responses = new VisualInspectionResponseBindingList();

    public VisualInspectionResponsesTreeViewItem()
    {
    }

    public VisualInspectionResponsesTreeViewItem(VisualInspectionResponseBindingList _ResponsesList)
    {
      _Responses = _ResponsesList;
    }

    /// <summary>
    /// ID, NodeID, NodePath and NodePathName all read element 0, so each of them needs at least one
    /// response in the list.
    /// </summary>
    public override Nullable<Int32> ID
    {
      get
      {
        return _Responses[0].NodeID;
      }
    }

    public Nullable<Int32> NodeID
    {
      get
      {
        return _Responses[0].NodeID;
      }
    }

    public NodePath NodePath
    {
      get
      {
        return _Responses[0].NodePath;
      }
    }

    public string NodePathName
    {
      get
      {
        return _Responses[0].NodePath.Name;
      }
    }

    public VisualInspectionResponseBindingList Responses
    {
      get { return _Responses; }
      set { _Responses = value; }
    }

    public int GetAttentionLevelCount(Enums.AttentionLevel _Level)
    {
      return GetPendingResponses(_Level).Count();
    }

    public IEnumerable<VisualInspectionResponse> GetPendingResponses(Enums.AttentionLevel _Level)
    {
      // Pending means Waiting or Overdue. The query is lazy, so results reflect the list at the
      // time it is enumerated.
      return _Responses.Where(r => (r.ActivityLevel == Enums.ResponseActivityLevel.Waiting || r.ActivityLevel == Enums.ResponseActivityLevel.Overdue) && r.CurrentLevel.EnumValue == _Level);
    }

    public int GetOverdueCount()
    {
      return GetOverdueResponses().Count();
    }

    public IEnumerable<VisualInspectionResponse> GetOverdueResponses()
    {
      return _Responses.Where(r => r.ActivityLevel == Enums.ResponseActivityLevel.Overdue);
    }

    public Enums.AttentionLevel MaxAttentionLevel
    {
      get
      {
        // An empty list returns Undefined. A non-empty list with no pending responses instead
        // returns the enum's default value, from FirstOrDefault.
        if (_Responses.Count == 0)
          return Enums.AttentionLevel.Undefined;

        // Sorting in descending order of enum value picks the highest-valued level among the
        // Waiting or Overdue responses.
        Enums.AttentionLevel _MaxAttentionLevel = _Responses.Where(r => r.ActivityLevel == Enums.ResponseActivityLevel.Waiting || r.ActivityLevel == Enums.ResponseActivityLevel.Overdue).OrderByDescending(r => r.CurrentLevel.EnumValue).Select(r => r.CurrentLevel.EnumValue).FirstOrDefault();

        return _MaxAttentionLevel;
      }
    }
    
    public override String ToString()
    {
      StringBuilder sb = new StringBuilder();

      // AppendLine adds a line break after each part, so the second part, with its leading comma,
      // starts on a new line.
      sb.AppendLine(String.Format(" ID: {0}", ID.HasValue ? ID.ToString() : "null"));
      sb.AppendLine(String.Format(", NodePath.Name: {0}", NodePath.Name));

      return sb.ToString();
    }

  }
}
