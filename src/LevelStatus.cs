/// <summary>
/// Holds one grade entry from LevelWWW's give_grade_info reply: picture address, grade, grade name,
/// required zhenqi and required days. All are kept as the strings LitJson's ToString produced, so a
/// number such as 30 arrives as "30" and needs parsing before arithmetic. The properties read and
/// write their backing fields with no checks.
/// </summary>
public class LevelStatus
{
    private string picAddress;
    private string grade;
    private string gradeName;
    private string zhenqiNeed;
    private string dayNeed;

    public string PicAddress
    {
        get
        {
            return picAddress;
        }

        set
        {
            picAddress = value;
        }
    }

    public string Grade
    {
        get
        {
            return grade;
        }

        set
        {
            grade = value;
        }
    }

    public string GradeName
    {
        get
        {
            return gradeName;
        }

        set
        {
            gradeName = value;
        }
    }

    public string ZhenqiNeed
    {
        get
        {
            return zhenqiNeed;
        }

        set
        {
            zhenqiNeed = value;
        }
    }

    public string DayNeed
    {
        get
        {
            return dayNeed;
        }

        set
        {
            dayNeed = value;
        }
    }
}
