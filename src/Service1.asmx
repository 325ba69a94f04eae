<%@ WebService Language="C#" Class="testService.Service1" %>
