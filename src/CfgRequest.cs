/*
 * Plain property holders for a config reply: an error code and message, two server time values and
 * a string-keyed integer map.
 */
using System.Collections.Generic;

public class CfgRequest
{
    public int errno { get; set; }
    public string errmsg { get; set; }
    public CfgData data { get; set; }
}

public class CfgData
{
    public int server_ts { get; set; }
    public int server_dt { get; set; }
    public Dictionary<string, int> ext { get; set; }
}
