<%@ Application Inherits="EPiServer.AvataxConnector.UI.Global" %>
