<%@ Page Language="C#" Inherits="Master.checkcode" %>
