/*
 * Pairs a count with a list of NeiliCode entries; the two are set independently, so Count is not
 * kept equal to the list's length.
 */
using System.Collections.Generic;

public class AllNeiliCode {

    int count;
    List<NeiliCode> neiliList;

    public int Count {
        get {
            return count;
        }

        set {
            count = value;
        }
    }

    public List<NeiliCode> NeiliList {
        get {
            return neiliList;
        }

        set {
            neiliList = value;
        }
    }
}
