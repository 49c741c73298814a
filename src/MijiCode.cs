/*
 * Describes one entry with a name, an image link, a count string and a list of strings. All four
 * are plain stored values; JinduList is null until assigned, and its getter hands out the same
 * list instance, so edits by one holder are visible to all.
 */
using System.Collections.Generic;

public class MijiCode {
    string mijiName;
    string imageUrl;
    string mijiCount;
    List<string> jinduList;

    public string MijiName {
        get {
            return mijiName;
        }

        set {
            mijiName = value;
        }
    }

    public string ImageUrl {
        get {
            return imageUrl;
        }

        set {
            imageUrl = value;
        }
    }

    public string MijiCount {
        get {
            return mijiCount;
        }

        set {
            mijiCount = value;
        }
    }

    public List<string> JinduList {
        get {
            return jinduList;
        }

        set {
            jinduList = value;
        }
    }
}
