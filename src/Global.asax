<%@ Application Language="C#" Inherits="testService.Global" %>
