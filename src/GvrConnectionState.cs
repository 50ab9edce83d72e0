/// Controller connection state.
public enum GvrConnectionState {
  /// The controller is disconnected. This is the initial value.
  Disconnected,

  /// The controller is scanning for available devices.
  Scanning,

  /// The controller is in the process of establishing a connection.
  Connecting,

  /// The controller is readily available for communication.
  Connected,

  /// The controller is in an error state.
  Error,
}
