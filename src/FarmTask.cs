/*
 * On Start, adds three farm tasks for planting, watering and harvesting. All three share the same
 * strength labels, the same weakness labels and the same 50000–100000 reward range.
 */
using UnityEngine;

public class FarmTask : TaskObject{
    void Start() {
        tasks.Add(new TaskData("Ültetés", "Szükség lenne a gabonák, répák és egyéb termékeny dolgok elültetésére.", new string[] { "Ki van égve", "Nagyon ki van égve", "Szuperül ki van égve" }, new string[] { "Boreout", "Nagyon boreout", "Szuper boreout" }, 50000, 100000));
        tasks.Add(new TaskData("Öntözés", "Meg kell öntözni a veteményest.", new string[] { "Ki van égve", "Nagyon ki van égve", "Szuperül ki van égve" }, new string[] { "Boreout", "Nagyon boreout", "Szuper boreout" }, 50000, 100000));
        tasks.Add(new TaskData("Leszedés", "Le kell aratni a termést.", new string[] { "Ki van égve", "Nagyon ki van égve", "Szuperül ki van égve" }, new string[] { "Boreout", "Nagyon boreout", "Szuper boreout" }, 50000, 100000));
    }
}
