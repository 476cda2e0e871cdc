/*
 * Plain field holder: byte type, a counter and a Turn_data list.
 */
using System.Collections.Generic;
using NetProtocol;

public class SeriesData
{
    public byte type;
    public int left_wipe_times;
    public List<Turn_data> turn_data;
}
