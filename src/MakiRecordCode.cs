/// <summary>
/// Holds a start time and a data string for one record, both passed through unchanged;
/// AllRecordInfoCode keeps a list of these.
/// </summary>
public class MakiRecordCode {
    string _startTime;
    string _getData;

    public string StartTime {
        get {
            return _startTime;
        }

        set {
            _startTime = value;
        }
    }

    public string GetData {
        get {
            return _getData;
        }

        set {
            _getData = value;
        }
    }
}
