/*
 * Groups a flat list of visual inspection responses into one tree item per node, and lets callers
 * step forward or backward through pending or overdue responses. The grouping constructor keeps
 * the full list, and the navigation methods filter that list. Counts are summed over the items.
 * AcceptChanges clears change tracking on the list and on each item's responses.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using UltraWave_Suite.Persistency.BindingHelpers;

namespace UltraWave_Suite.VisualInspection
{
  public class VisualInspectionResponsesTreeView : ChangeTrackingBindingList<VisualInspectionResponsesTreeViewItem>
  {
    /// <summary>
    /// Set only by the grouping constructor, and read by every navigation method, so navigation
    /// needs an instance built from a response list.
    /// </summary>
    private List<VisualInspectionResponse> m_AllResponses;
    
    public VisualInspectionResponsesTreeView()
    {
    }

    public VisualInspectionResponsesTreeView(List<VisualInspectionResponsesTreeViewItem> list)
      : base(list)
    {
    }

    public VisualInspectionResponsesTreeView(List<VisualInspectionResponse> _AllResponses)
    {
      m_AllResponses = _AllResponses;

      // Items keep the order in which each NodeID first appears. For example, responses for nodes
      // 5, 7, 5 give two items, and the first item holds both node-5 responses.
      foreach (VisualInspectionResponse response in _AllResponses)
      {
        VisualInspectionResponsesTreeViewItem responsesTreeViewItem = this.Where(r => r.NodeID == response.NodeID).FirstOrDefault();
        if (responsesTreeViewItem == null)
        {
          responsesTreeViewItem = new VisualInspectionResponsesTreeViewItem(new VisualInspectionResponseBindingList(){response});
          this.Add(responsesTreeViewItem);
        }
        else
        {
          responsesTreeViewItem.Responses.Add(response);
        }
      }
    }

    public void AcceptChanges(bool _recursive)
    {
      // Clears tracking on the tree items first, then on every item's response list.
      base.AcceptChanges();

      foreach (VisualInspectionResponsesTreeViewItem responsesTreeViewItem in this)
      {
        responsesTreeViewItem.Responses.AcceptChanges();
      }
    }

    public int GetAttentionLevelCount(Enums.AttentionLevel _Level)
    {
      int _Count = 0;
      foreach (VisualInspectionResponsesTreeViewItem item in this)
        _Count += item.GetAttentionLevelCount(_Level);

      return _Count;
    }

    public int GetOverdueCount()
    {
      int _Count = 0;
      foreach (VisualInspectionResponsesTreeViewItem item in this)
        _Count += item.GetOverdueCount();

      return _Count;
    }

    public VisualInspectionResponse GetNextResponseWithLevel(VisualInspectionResponse _curReponse, Enums.AttentionLevel _Level)
    {
      return GetNextOrPrevResponseWithLevel(_curReponse, _Level, false);
    }

    public VisualInspectionResponse GetPrevResponseWithLevel(VisualInspectionResponse _curReponse, Enums.AttentionLevel _Level)
    {
      return GetNextOrPrevResponseWithLevel(_curReponse, _Level, true);
    }

    private VisualInspectionResponse GetNextOrPrevResponseWithLevel(VisualInspectionResponse _curReponse, Enums.AttentionLevel _Level, bool _Prev)
    {
      // Only Waiting or Overdue responses at the given level are kept, in the same order as in the
      // full list.
      List<VisualInspectionResponse> allResponses = m_AllResponses.Where(r => r.CurrentLevel.EnumValue == _Level && (r.ActivityLevel == Enums.ResponseActivityLevel.Waiting || r.ActivityLevel == Enums.ResponseActivityLevel.Overdue)).ToList<VisualInspectionResponse>();       

      return GetNextOrPrevResponse(allResponses, _curReponse, _Prev);
    }

    public VisualInspectionResponse GetNextOverdueResponse(VisualInspectionResponse _curReponse)
    {
      return GetNextOrPrevOverdueResponse(_curReponse, false);
    }

    public VisualInspectionResponse GetPrevOverdueResponse(VisualInspectionResponse _curReponse)
    {
      return GetNextOrPrevOverdueResponse(_curReponse, true);
    }

    private VisualInspectionResponse GetNextOrPrevOverdueResponse(VisualInspectionResponse _curReponse, bool _Prev)
    {
      List<VisualInspectionResponse> allResponses = m_AllResponses.Where(r => r.ActivityLevel == Enums.ResponseActivityLevel.Overdue).ToList<VisualInspectionResponse>();

      return GetNextOrPrevResponse(allResponses, _curReponse, _Prev);
    }

    /// <summary>
    /// Steps one place from the current response within the filtered list. If there is no current
    /// response, or the step falls outside the list, it wraps to the first item when going forward
    /// and to the last item when going backward. For example, with 3 items and the current one at
    /// index 2, going forward gives index 3, which is out of range, so item 0 is returned.
    /// </summary>
    private VisualInspectionResponse GetNextOrPrevResponse(List<VisualInspectionResponse> filteredResponses, VisualInspectionResponse _curReponse, bool _Prev)
    {
      VisualInspectionResponse nextResponse = null;
      int inc = _Prev ? -1 : 1;
      int endIndex = _Prev ? filteredResponses.Count - 1 : 0;

      if (_curReponse != null)
      {
        int curResponseIndex;
        // A current response that is not in the filtered list falls back to index 0 in either
        // direction.
        if (filteredResponses.Contains(_curReponse))
          curResponseIndex = filteredResponses.IndexOf(_curReponse) + inc;
        else
          curResponseIndex = 0;

        if (curResponseIndex >= 0 && curResponseIndex < filteredResponses.Count)
          nextResponse = filteredResponses[curResponseIndex];
      }

      // When the filtered list is empty, endIndex is not a valid index, so this access throws
      // ArgumentOutOfRangeException.
      if (nextResponse == null)
        nextResponse = filteredResponses[endIndex];

      return nextResponse;
    }
  }
}
