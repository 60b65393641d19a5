// Reports an error from the Silverlight plug-in on the test page.
function onSilverlightError(sender, args) {
    var appSource = sender != null && sender != 0 ? sender.getHost().Source : "";
    throw new Error("Unhandled Error in Silverlight Application " + appSource + "\n" +
        "Code: " + args.ErrorCode + "\nCategory: " + args.ErrorType + "\nMessage: " + args.ErrorMessage);
}
