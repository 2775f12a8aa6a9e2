/*
 * On Start, adds one task with its strength and weakness labels and a 50000–100000 reward range to
 * the inherited task list.
 */
using UnityEngine;

public class CleanerTask : TaskObject{
    void Start(){
        tasks.Add(new TaskData("Tisztítás", "Ki kell tisztítani a bizonyos dolgokat.", new string[] { "OCD-s", "Nagyon OCD-s", "Szuper OCD-s" }, new string[] { "ADHD-s", "Szuper ADHD-s", "Nagyon ADHD-s" }, 50000, 100000));
    }
}
