/*
 * Groups three value strings with a list of MakiRecordCode entries behind plain properties.
 * Nothing here computes or validates anything, and the list stays null until assigned, so readers
 * must check it before iterating.
 */
using System.Collections.Generic;

public class AllRecordInfoCode {
    string _makiValue;
    string _qubiValue;
    string _neiliValue;

    List<MakiRecordCode> _makiRecordList;
    public string MakiValue {
        get {
            return _makiValue;
        }

        set {
            _makiValue = value;
        }
    }

    public string QubiValue {
        get {
            return _qubiValue;
        }

        set {
            _qubiValue = value;
        }
    }

    public string NeiliValue {
        get {
            return _neiliValue;
        }

        set {
            _neiliValue = value;
        }
    }

    public List<MakiRecordCode> MakiRecordList {
        get {
            return _makiRecordList;
        }

        set {
            _makiRecordList = value;
        }
    }
}
