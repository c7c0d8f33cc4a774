<%@ Control Language="C#" %>
<div class="dialog"></div>
