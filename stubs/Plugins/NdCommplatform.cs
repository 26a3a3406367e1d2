// Stand-in for the 91 (NdCommplatform) SDK plug-in's update-check states.
public enum NdCommplatform
{
    UPDATESTATUS_NONE = 0,
    UPDATESTATUS_UNMOUNTED_SDCARD = 1,
    UPDATESTATUS_CANCEL_UPDATE = 2,
    UPDATESTATUS_CHECK_FAILURE = 3,
    UPDATESTATUS_FORCES_LOADING = 4,
    UPDATESTATUS_RECOMMEND_LOADING = 5
}
