/*
 * Describes one clip as shown to the user: its identity, name and creation date, timecodes and
 * duration as strings, its current state and error text, its distance to the head, any warnings,
 * and flags that decide which actions the clip allows.
 */
using System;
using System.Collections.Generic;

namespace ElreRia.Model.Interfaces
{
    public interface IClip
    {
        string Id { get; set; }
        string Number { get; set; }
        string StartTimecode { get; set; }
        DateTime DateCreated { get; set; }
        string Name { get; set; }
        string Duration { get; set; }
        string OutTimecode { get; set; }
        string State { get; set; }
        string ErrorMessage { get; set; }
        string FramesToHead { get; set; }
        string TimeToHead { get; set; }
        bool CanStopClip { get; set; }
        bool CanOpenClipDetails { get; set; }
        bool HasWarnings { get; set; }
        bool CanRecordAgainClip { get; set; }
        bool IsCameraClip { get; set; }
        List<string> Warnings { get; set; }
    }
}
