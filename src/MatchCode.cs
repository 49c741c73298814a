/// <summary>
/// Holds a single root id, set by the constructor and changeable afterwards.
/// </summary>
public class MatchCode {
    private int rootId;
    public MatchCode(int rootId) {
        RootId = rootId;
    }

    public int RootId {
        get {
            return rootId;
        }

        set {
            rootId = value;
        }
    }
}
