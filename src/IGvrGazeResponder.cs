using UnityEngine;

/// Interface to bind controller button events to IGvrGazePointer callbacks.
public interface IGvrGazeResponder {
  /// Called when the user gazes over an object.
  void OnGazeEnter();

  /// Called when the user's gaze leaves an object that they were previously gazing over.
  void OnGazeExit();

  /// Called when the user performs a trigger action on an object (e.g. taps on the trackpad or
  /// presses the trigger while gazing over an object).
  void OnGazeTrigger();
}
