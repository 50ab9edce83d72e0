using UnityEngine;

namespace Gvr.Internal {
  /// Provides raw controller state from Gvr device.
  internal interface IControllerProvider {
    /// This is called when the application is resumed.
    void OnResume();

    /// This is called when the application is paused.
    void OnPause();

    /// Reads the current state of the controller.
    void ReadState(ControllerState outState);
  }
}
