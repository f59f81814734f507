/*
 * Carries a failure from a service operation, optionally with a reason code and a string error
 * code. The Reason property turns the code into localized text, and Message appends that text to
 * the exception's own message. Constructors taking only a reason pass an empty base message, so
 * the reason text becomes the whole Message.
 */
using System;
using CoreTypes.Properties;

namespace CoreTypes {
  public class ServiceOperationException: Exception {
    private string FErrorCode;
    private ErrorReasonCode FReasonCode;

    public string Reason {
      get {
        // Unknown maps to an empty string, which Message treats as no reason; any code not listed
        // falls through to its enum name.
        switch(FReasonCode) {
          case ErrorReasonCode.Unknown:
            return "";
          case ErrorReasonCode.Timeout:
            return Resources.S_The_operation_was_timed_out;
          case ErrorReasonCode.Network:
            return Resources.S_Network_problems;
          case ErrorReasonCode.Credentials:
            return Resources.S_Invalid_login_password;
          case ErrorReasonCode.ExistAlready:
            return Resources.S_Wait_while_previos_operation_complete;
          case ErrorReasonCode.NotSupported:
            return Resources.S_This_operation_is_not_supported;
          case ErrorReasonCode.DeliverFailed:
            return Resources.S_Message_deliver_failed;
          case ErrorReasonCode.ServerInternal:
            return Resources.S_Internal_server_error_occured;
          case ErrorReasonCode.ServiceFailure:
            return Resources.S_Connection_to_the_service_is_faulted;
          case ErrorReasonCode.EmptyArguments:
            return Resources.S_This_operation_requires_non_empty_argument_list;
          case ErrorReasonCode.LoggedInAlready:
            return Resources.S_You_are_already_logged_in;
          case ErrorReasonCode.InvalidArguments:
            return Resources.S_Invalid_arguments_provided;
          case ErrorReasonCode.NoMeaningfulResult:
            return Resources.S_Server_did_not_provided_any_meaningful_result;
          case ErrorReasonCode.ConnectionRequired:
            return Resources.S_Connection_to_the_server_required;
        }
        return FReasonCode.ToString();
      }
    }

    public string ErrorCode {
      get { return FErrorCode; }
    }
    public override string Message {
      get {
        String m = base.Message;
        String r = Reason;
        // The blank-line separator is added only when both parts are non-empty; for example,
        // message "Send failed" with reason Timeout gives that message, two line breaks, then the
        // timeout text.
        if(m != "" && r != "") {
          m += "\r\n\r\n";
        }
        if(r != "") {
          m += r;
        }
        return m;
      }
    }

    public ErrorReasonCode ReasonCode {
      get { return FReasonCode; }
    }

    /// <summary>
    /// Constructors without a reason leave FReasonCode at its default value, so Reason reports
    /// whatever that value maps to.
    /// </summary>
    public ServiceOperationException(string message): base(message) {
    }

    public ServiceOperationException(ErrorReasonCode reason): base("") {
      FReasonCode = reason;
    }

    public ServiceOperationException(string message, Exception innerException): base(message, innerException) {
    }

    public ServiceOperationException(ErrorReasonCode reason, Exception innerException): base("", innerException) {
      FReasonCode = reason;
    }

    /// <summary>
    /// The first string is the error code, not the message; this is the only constructor that sets
    /// ErrorCode.
    /// </summary>
    public ServiceOperationException(string errorCode, string message): base(message) {
      FErrorCode = errorCode;
    }

    public ServiceOperationException(ErrorReasonCode reason, string message): base(message) {
      FReasonCode = reason;
    }

    public ServiceOperationException(ErrorReasonCode reason, string message, Exception innerException): base(message, innerException) {
      FReasonCode = reason;
    }
  }
}
