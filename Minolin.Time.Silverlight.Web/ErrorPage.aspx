<%@ Page Language="C#" Inherits="Minolin.Time.Silverlight.Web.ErrorPage" %>
<!DOCTYPE html>
<html><head><title>Error</title></head><body><p>An error occurred while processing your request.</p></body></html>
