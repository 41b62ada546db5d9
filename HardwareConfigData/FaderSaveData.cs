/*
 * Keeps the serializable list of fader settings, one FaderInfo per physical fader, and raises
 * PropertyChanged when the whole list is replaced. GenerateFaderNumbers stamps each entry with its
 * list position. ChangeCategoryGroup applies a list of renumbering entries to category and group
 * faders, moving them or removing them, and counts each outcome. Inactive and master faders are
 * left untouched.
 */
using evreVo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;

namespace HardwareConfigData
{
  [System.Serializable]
  public class FaderSaveData : INotifyPropertyChanged
  {

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName) { this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }

    /// <summary>
    /// Returns false and raises nothing when the new value equals the stored one, so assigning the
    /// same list again notifies no listener.
    /// </summary>
    protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
    {
      if (EqualityComparer<T>.Default.Equals(field, value)) return false;
      field = value;
      this.OnPropertyChanged(propertyName);
      return true;
    }

    private BindingList<FaderInfo> faderInfoList;

    /// <summary>
    /// Receives XML elements that match no member on deserialization, so they are written back out
    /// rather than dropped.
    /// </summary>
    [XmlAnyElement]
    public System.Xml.XmlElement[] FutureElements;

    /// <summary>
    /// One entry for each physical fader.
    /// </summary>
    public BindingList<FaderInfo> FaderInfoList
    {
      get => this.faderInfoList;
      set => this.SetField(ref faderInfoList, value);
    }

    public FaderSaveData()
    {
      // Goes through the property setter, so a new instance starts with an empty list rather than
      // null.
      this.FaderInfoList = new BindingList<FaderInfo>();
    }

    public void GenerateFaderNumbers()
    {
      // Positions are zero-based, so calling this after removals or reordering renumbers the
      // faders 0 to Count-1.
      for (int i = 0; i < FaderInfoList.Count; i++)
        FaderInfoList[i].FaderNo = i;
    }

    /// <summary>
    /// Apply category/group changes to the faders.
    /// </summary>
    internal void ChangeCategoryGroup(List<int[]> changes, out int changeCount, out int deleteCount)
    {
      changeCount = 0;
      deleteCount = 0;

      for (int i = 0; i < this.FaderInfoList.Count; i++)
      {
        if (this.FaderInfoList[i] != null)
        {
          switch (this.FaderInfoList[i].FaderMode)
          {
            case FaderInfo.EFaderMode.Inactive:
              break;
            case FaderInfo.EFaderMode.CategoryDimmer:
            case FaderInfo.EFaderMode.CategorySpeed:
              // check changed category
              foreach (var i1 in changes)
              {
                // A category entry has a negative second element. Its third element is the new
                // category, and a negative third element means the category is gone. Example: {2,
                // -1, 5} moves a fader on category 2 to category 5.
                if (this.FaderInfoList[i].CategoryNo == i1[0] && i1[1] < 0)
                {
                  if (i1[2] >= 0)
                  {
                    this.FaderInfoList[i].CategoryNo = i1[2];
                    changeCount++;
                    // Only the first matching entry is applied to a fader.
                    break;
                  }
                  else
                  {
                    this.FaderInfoList.RemoveAt(i);
                    // Stepping back makes the loop re-examine the fader that shifted into index i
                    // after the removal.
                    i--;
                    deleteCount++;
                    break;
                  }
                }
              }
              break;
            case FaderInfo.EFaderMode.GroupDimmer:
            case FaderInfo.EFaderMode.GroupSpeed:
              foreach (var i1 in changes)
              {
                // Group entries match on both category and group. Elements 2 and 3 hold the new
                // pair, and if either is negative the fader is removed.
                if (this.FaderInfoList[i].CategoryNo == i1[0] && this.FaderInfoList[i].GroupNo == i1[1])
                {
                  if (i1[2] >= 0 && i1[3] >= 0)
                  {
                    this.FaderInfoList[i].CategoryNo = i1[2];
                    this.FaderInfoList[i].GroupNo = i1[3];
                    changeCount++;
                    break;
                  }
                  else
                  {
                    this.FaderInfoList.RemoveAt(i);
                    i--;
                    deleteCount++;
                    break;
                  }
                }
              }
              break;
            case FaderInfo.EFaderMode.MasterDimmer:
              break;
            case FaderInfo.EFaderMode.MasterSpeed:
              break;
          }
        }
      }
    }
  }
}
