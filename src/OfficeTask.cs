/*
 * On Start, adds one marketing task with its strength and weakness labels and a 50000–100000
 * reward range.
 */
using UnityEngine;

public class OfficeTask : TaskObject
{
    private void Start() {
        tasks.Add(new TaskData("Marketing", "Marketing feladatok ellátása a DES Gamesnél", new string[] { "Szkizofrén", "Nagyon szkizofrén", "Szuper szkizofrén" }, new string[] { "Depressziós", "Szuper depressziós", "Nagyon depressziós" }, 50000, 100000));
    }
}
